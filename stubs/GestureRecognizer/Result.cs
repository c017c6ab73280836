// Stand-in for the gesture recognizer asset's recognition result.
namespace GestureRecognizer
{
	public class Result
	{
		public string Name { get; }
	}
}
