// Stand-in for Unity's Input: reports EngineLoop's fingers (a tap, a drag, a hold, two fingers) as the mouse and the touches, and its back key (engine stand-in).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition => EngineLoop.fingers.Length > 0 ? (Vector3)EngineLoop.fingers[0] : new Vector3(Screen.width / 2, Screen.height / 2, 0f);

		public static bool GetMouseButtonDown(int button) => button == 0 && EngineLoop.pointer == 1 && EngineLoop.phase == TouchPhase.Began;

		public static bool GetMouseButton(int button) => button == 0 && EngineLoop.pointer == 1;

		public static bool GetMouseButtonUp(int button) => button == 0 && EngineLoop.pointer == 2;

		public static int touchCount => EngineLoop.pointer > 0 ? EngineLoop.fingers.Length : 0;

		public static Touch[] touches
		{
			get
			{
				Touch[] all = new Touch[touchCount];
				for (int i = 0; i < all.Length; i++)
				{
					all[i] = new Touch { position = EngineLoop.fingers[i], phase = EngineLoop.pointer == 2 ? TouchPhase.Ended : EngineLoop.phase };
				}
				return all;
			}
		}

		public static Touch GetTouch(int index) => touches[index];

		/// <summary>
		/// Held keys are never reported in this stub, unlike Unity; GetKeyDown below knows only
		/// Escape, raised by EngineLoop's back key.
		/// </summary>
		public static bool GetKey(KeyCode key) => false;

		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && EngineLoop.back;
	}

	public struct Touch
	{
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		R = 114,
		Escape = 27,
		LeftShift = 304
	}
}
