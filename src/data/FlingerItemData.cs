namespace data
{
	/// <summary>
	/// What a shop list cell (FlingerItem) needs from the entry it shows: its picture and the id
	/// of the dog it stands for.
	/// </summary>
	public interface FlingerItemData
	{
		string Url { get; set; }

		string Path { get; set; }

		string birdId { get; set; }

		int cardId { get; set; }
	}
}
