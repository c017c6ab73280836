// Stand-in for Unity's Gizmos (editor drawing; nothing is drawn).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}
	}
}
