// Stand-in for Unity's Time: game time advanced by EngineLoop's frames (engine stand-in).
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static int frames;

		public static float time => (float)now;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime => deltaTime;
	}
}
