// Stand-in for Unity's Mesh asset (engine stand-in).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Bounds bounds;
	}
}
