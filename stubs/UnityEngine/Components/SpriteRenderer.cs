// Stand-in for Unity's SpriteRenderer (engine stand-in; nothing is drawn).
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}
