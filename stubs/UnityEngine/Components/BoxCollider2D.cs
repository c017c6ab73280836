// Stand-in for Unity's BoxCollider2D (engine stand-in).
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;
	}
}
