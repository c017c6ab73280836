// Stand-in for the gesture recognizer asset's behaviour: it holds no trained templates, so it never reports a match.
using System;

namespace GestureRecognizer
{
	public static class GestureBehaviour
	{
		public static event Action<Gesture, Result> OnGestureRecognition;
	}
}
