// Stand-in for the gesture recognizer asset's drawn gesture.
namespace GestureRecognizer
{
	public class Gesture
	{
	}
}
