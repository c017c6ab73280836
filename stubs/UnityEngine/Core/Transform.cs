// Stand-in for Unity's Transform: parent, children, local and world position, rotation and scale (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform above;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return above; }
			set { SetParent(value); }
		}

		public Transform root => above == null ? this : above.root;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get { return Point(Vector3.zero); }
			set { localPosition = above == null ? value : above.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return above == null ? localRotation : above.rotation * localRotation; }
			set { localRotation = above == null ? value : Quaternion.Inverse(above.rotation) * value; }
		}

		public Vector3 lossyScale => above == null ? localScale : Mul(above.lossyScale, localScale);

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		Vector3 Point(Vector3 p)
		{
			p = localPosition + localRotation * Mul(localScale, p);
			return above == null ? p : above.Point(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			p = Quaternion.Inverse(localRotation) * ((above == null ? p : above.InverseTransformPoint(p)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			above?.children.Remove(this);
			above = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = p == null ? scale : new Vector3(scale.x / p.lossyScale.x, scale.y / p.lossyScale.y, scale.z / p.lossyScale.z);
			}
			go.Refresh();
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t?.children.Find(c => c.name == part);
			}
			return t;
		}

		public Transform FindChild(string n) => Find(n);

		public bool IsChildOf(Transform p) => this == p || above != null && above.IsChildOf(p);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			Quaternion q = Turn(axis, angle);
			if (relativeTo == Space.Self)
			{
				localRotation *= q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		static Quaternion Turn(Vector3 axis, float angle)
		{
			Vector3 a = axis.normalized * (float)System.Math.Sin(angle * System.Math.PI / 360);
			return new Quaternion(a.x, a.y, a.z, (float)System.Math.Cos(angle * System.Math.PI / 360));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Turn(axis, angle);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public enum Space
	{
		World,
		Self
	}
}
