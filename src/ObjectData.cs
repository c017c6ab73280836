/// <summary>
/// Common base of the objects a reward can belong to (a quest, a card): the reward dialog shows
/// the owner's title and picture.
/// </summary>
public class ObjectData
{
	public string Title { get; set; }

	public string ImgUrl { get; set; }
}
