namespace data
{
	/// <summary>
	/// What a gift-claim offer shows: the coins the gift sells for.
	/// </summary>
	public class OptimalData
	{
		public int sellPriceCoins;
	}
}
