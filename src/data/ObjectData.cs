namespace data
{
	/// <summary>
	/// Common base of the objects a reward can belong to (a quest, a card).
	/// </summary>
	public class ObjectData
	{
	}
}
