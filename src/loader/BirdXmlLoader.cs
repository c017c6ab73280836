namespace loader
{
	/// <summary>
	/// Reads a dog's sprite pack description.
	/// </summary>
	public class BirdXmlLoader
	{
	}
}
