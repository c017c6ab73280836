// Stand-in for Unity's NavMesh (engine stand-in): with no baked mesh, every point counts as walkable.
namespace UnityEngine
{
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}
