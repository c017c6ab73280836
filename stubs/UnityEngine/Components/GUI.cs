// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, TextAnchor); nothing is drawn.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public enum TextAnchor
	{
		UpperLeft
	}
}
