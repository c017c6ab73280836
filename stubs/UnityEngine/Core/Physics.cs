// Stand-in for Unity's physics queries: every ray and point hits the collider of EngineLoop's PointerTarget while the finger is on it; the main camera's rays hit world objects only, not the UI (engine stand-in).
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

		/// <summary>
		/// maxDistance is ignored here: a collider farther away still counts as hit, unlike Unity,
		/// which misses it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 ? hits[0] : default;
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			Collider c = EngineLoop.Hit<Collider>();
			if (ray.world && c != null && (c.go.Own(typeof(UIRect)) ?? c.go.Own(typeof(UIButton)) ?? c.go.Own(typeof(UIToggle)) ?? c.go.Own(typeof(UIInput))) != null)
			{
				c = null;
			}
			return c == null ? new RaycastHit[0] : new[] { new RaycastHit { collider = c, point = c.transform.position, distance = Vector3.Distance(ray.origin, c.transform.position) } };
		}
	}

	public static class Physics2D
	{
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
		{
			Collider2D c = EngineLoop.Hit<Collider2D>();
			if (c == null || results.Length == 0)
			{
				return 0;
			}
			results[0] = c;
			return 1;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		internal bool world;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		public Transform transform => collider?.transform;

		public Vector3 point { get; internal set; }

		public float distance { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>
		/// An unknown name gets a new layer index in this stub, unlike Unity, which returns -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName))
			{
				names.Add(layerName);
			}
			return names.IndexOf(layerName);
		}
	}
}
