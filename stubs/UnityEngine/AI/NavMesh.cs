// Stand-in for Unity's NavMesh (engine stand-in): the scene's baked mesh is the floor that the host gives
// (EngineLoop.Walkable); a point is walkable at its nearest floor point within the distance asked.
namespace UnityEngine
{
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			Bounds floor = EngineLoop.Walkable;
			hit = new NavMeshHit { position = new Vector3(Mathf.Clamp(sourcePosition.x, floor.min.x, floor.max.x), floor.center.y, Mathf.Clamp(sourcePosition.z, floor.min.z, floor.max.z)) };
			return Vector3.Distance(sourcePosition, hit.position) <= maxDistance;
		}
	}
}
