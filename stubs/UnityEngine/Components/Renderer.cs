// Stand-in for Unity's Renderer (engine stand-in; nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material[] materials { get; private set; } = { new Material() };

		public Material material
		{
			get => materials[0];
			set => materials = new[] { value };
		}

		public int sortingOrder;

		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool isVisible => gameObject.activeInHierarchy;
	}
}
