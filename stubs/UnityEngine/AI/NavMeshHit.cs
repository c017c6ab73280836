// Stand-in for Unity's NavMeshHit (engine stand-in).
namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}
}
