// Stand-in for Unity's scenes and prefabs: fills a component's serialized object fields with blank placeholders (engine stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Filling
	{
		static int depth;

		internal static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return f;
				}
			}
		}

		internal static void Fill(Component c)
		{
			if (depth > 8)
			{
				return;
			}
			depth++;
			EngineLoop.hold++;
			try
			{
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					Type t = f.FieldType;
					if (Serialized(f) && f.GetValue(c) == null)
					{
						f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(t) : Make(c.gameObject, t, f.Name));
					}
				}
			}
			finally
			{
				depth--;
				EngineLoop.hold--;
			}
		}

		static object Make(GameObject at, Type t, string name)
		{
			// A string field or a field of a plain serializable class stays null here, whereas
			// Unity's deserialization gives an empty string or a new instance.
			if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract)
			{
				return null;
			}
			if (t == typeof(GameObject))
			{
				return Child(at, name);
			}
			if (t == typeof(Transform))
			{
				return Child(at, name).transform;
			}
			if (EngineLoop.RunTimeOnly.Any(r => r.IsAssignableFrom(t)))
			{
				return null;
			}
			if (!typeof(Component).IsAssignableFrom(t))
			{
				Object o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			for (GameObject g = at; g != null; g = g.transform.parent?.gameObject)
			{
				Component found = g.Own(t);
				if (found != null)
				{
					return found;
				}
			}
			// A script that needs the camera belongs to a scene's main camera: no prefab holds one.
			return depth > 8 || Array.Exists((RequireComponent[])t.GetCustomAttributes(typeof(RequireComponent), true), r => r.type == typeof(Camera)) ? null : Child(at, name).AddComponent(t);
		}

		internal static GameObject Child(GameObject parent, string name)
		{
			GameObject g = new GameObject(name, parent.asset) { placeholder = true };
			g.transform.SetParent(parent.transform, false);
			return g;
		}
	}
}
