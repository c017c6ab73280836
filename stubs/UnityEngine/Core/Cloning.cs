// Stand-in for Unity's Instantiate: copies a GameObject subtree, remapping references inside it (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloning
	{
		internal static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = Copy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && c is not Transform)
				{
					foreach (FieldInfo f in Filling.Fields(c.GetType()))
					{
						if (f.DeclaringType.Assembly == typeof(Object).Assembly || Filling.Serialized(f))
						{
							f.SetValue(pair.Value, Remap(f.GetValue(c), map));
						}
					}
				}
			}
			return copy;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self, placeholder = source.placeholder, clone = source.placeholder };
			Transform s = source.transform, t = g.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[source] = g;
			map[s] = t;
			foreach (Component c in source.comps)
			{
				if (c is not Transform)
				{
					map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in s.children)
			{
				Copy(child.gameObject, map).transform.SetParent(t, false);
			}
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object r) ? r : o;
			}
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(Remap(a.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// Any other value is shared with the source, nested serializable classes included,
			// unlike Unity's Instantiate, which gives the copy its own copy of each serialized
			// nested class.
			return value;
		}
	}
}
