// Stand-in for Unity's NavMeshObstacle (engine stand-in; nothing is carved).
namespace UnityEngine
{
	public class NavMeshObstacle : Behaviour
	{
		public bool carving, carveOnlyStationary;
		public float carvingMoveThreshold, carvingTimeToStationary;
		public Vector3 size = Vector3.one;
	}
}
