// Stand-in for Unity's SkinnedMeshRenderer (engine stand-in; nothing is drawn).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public void BakeMesh(Mesh mesh)
		{
			// A stand-in renderer has no vertices, so the baked snapshot is empty.
			mesh.bounds = default;
		}
	}
}
