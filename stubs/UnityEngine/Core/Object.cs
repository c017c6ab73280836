// Stand-in for Unity's Object: names, destroyed objects equal null, Instantiate, Destroy, finding (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string ownName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : ownName; }
			set
			{
				if (this is Component c)
				{
					c.gameObject.name = value;
				}
				else
				{
					ownName = value;
				}
			}
		}

		public int GetInstanceID() => id;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		public override int GetHashCode() => id;

		public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool x = a, y = b;
			return x && y ? ReferenceEquals(a, b) : x == y;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				EngineLoop.hold++;
				GameObject copy = Cloning.CopyTree(source, map);
				EngineLoop.hold--;
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				copy.Refresh();
				return (T)map[original];
			}
			// Assets other than game objects get a shallow copy here, so their lists and arrays
			// stay shared with the original, whereas Unity's Instantiate copies serialized fields
			// into new ones.
			Object o = (Object)original.MemberwiseClone();
			o.id = ++lastId;
			o.name = original.name + "(Clone)";
			return (T)o;
		}

		public static void Destroy(Object obj) => EngineLoop.doomed.Add(obj);

		public static void DestroyImmediate(Object obj) => EngineLoop.Kill(obj);

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.activeInHierarchy && g.comps.Find(c => c is T) is T found)
				{
					return found;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g)
			{
				g.transform.root.gameObject.keep = true;
			}
		}
	}
}
