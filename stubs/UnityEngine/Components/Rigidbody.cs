// Stand-in for Unity's Rigidbody (engine stand-in; no physics simulation).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}
}
