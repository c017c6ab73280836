// Stand-in for BitBenderGames' WrappedTouch: one finger (or the mouse) on the screen.
using UnityEngine;

namespace BitBenderGames
{
	public class WrappedTouch
	{
		public Vector3 Position { get; set; }
	}
}
