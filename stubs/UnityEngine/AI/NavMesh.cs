// Stand-in for Unity's NavMesh (engine stand-in): the room scene's baked mesh is its floor, a 6x6 square
// about the origin; a point is walkable at its nearest floor point within the distance asked.
namespace UnityEngine
{
	public static class NavMesh
	{
		static readonly Bounds floor = new Bounds(Vector3.zero, new Vector3(6f, 0f, 6f));

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(Mathf.Clamp(sourcePosition.x, floor.min.x, floor.max.x), floor.center.y, Mathf.Clamp(sourcePosition.z, floor.min.z, floor.max.z)) };
			return Vector3.Distance(sourcePosition, hit.position) <= maxDistance;
		}
	}
}
