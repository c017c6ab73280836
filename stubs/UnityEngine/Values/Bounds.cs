// Stand-in for Unity's Bounds (engine stand-in).
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min => center - size / 2f;
		public Vector3 max => center + size / 2f;
	}
}
