// Stand-in for Unity's Input: reports EngineLoop's tap as a mouse press and a one-finger touch; no keyboard (engine stand-in).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition => new Vector3(Screen.width / 2, Screen.height / 2, 0f);

		public static bool GetMouseButtonDown(int button) => button == 0 && EngineLoop.pointer == 1;

		public static bool GetMouseButton(int button) => button == 0 && EngineLoop.pointer == 1;

		public static bool GetMouseButtonUp(int button) => button == 0 && EngineLoop.pointer == 2;

		public static int touchCount => EngineLoop.pointer > 0 ? 1 : 0;

		public static Touch[] touches => EngineLoop.pointer > 0 ? new[] { new Touch { position = mousePosition, phase = EngineLoop.pointer == 1 ? TouchPhase.Began : TouchPhase.Ended } } : new Touch[0];

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetKey(KeyCode key) => false;

		public static bool GetKeyDown(KeyCode key) => false;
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
