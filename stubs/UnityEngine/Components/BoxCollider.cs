// Stand-in for Unity's BoxCollider (engine stand-in).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				Vector3 c = new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
				// Size takes local scale and ignores rotation, unlike Unity's world-aligned
				// enclosing box.
				return new Bounds(transform.position + transform.rotation * c, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
			}
		}
	}
}
