namespace data
{
	/// <summary>
	/// Something in a room that earns coins into its own wallet (a CurrencyCollector shows it).
	/// </summary>
	public class GlobalData
	{
		public float collectedAmount;

		public int sendingWalletBudget;

		public virtual string GetUserItemId()
		{
			return string.Empty;
		}

		public virtual bool IsFreeState()
		{
			return true;
		}
	}
}
