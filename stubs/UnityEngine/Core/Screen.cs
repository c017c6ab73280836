// Stand-in for Unity's Screen: a fixed landscape phone screen (engine stand-in).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;
	}
}
