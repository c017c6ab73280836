// Stand-in for Unity's Camera: perspective or orthographic mapping between the world, the viewport and the screen; nothing is drawn (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic;

		/// <summary>
		/// Falls back to the first enabled camera when none is tagged MainCamera, unlike Unity's
		/// Camera.main, which gives null then.
		/// </summary>
		public static Camera main => all.Find(c => c.go.tag == "MainCamera") ?? (all.Count > 0 ? all[0] : null);

		public float aspect => Screen.width / (float)Screen.height;

		void OnEnable() => all.Add(this);

		void OnDisable() => all.Remove(this);

		float Half(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Half(p.z) * 2;
			return new Vector3(p.x / (h * aspect) + 0.5f, p.y / h + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = Half(position.z) * 2;
			return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1)) - near) { world = go.tag == "MainCamera" };
		}
	}
}
