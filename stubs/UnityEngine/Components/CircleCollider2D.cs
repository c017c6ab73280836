// Stand-in for Unity's CircleCollider2D (engine stand-in).
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
	}
}
