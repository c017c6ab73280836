// Stand-in for Unity's Resources: each path gives one blank asset, a placeholder prefab unless its folder or the caller names another kind (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, path.StartsWith("Sounds/") || path.StartsWith("Music/") ? typeof(AudioClip) : typeof(GameObject));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(type + ":" + path, out Object o))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				o = type == typeof(GameObject) || type == typeof(Object) ? new GameObject(name, true) { placeholder = true } : type.IsAbstract ? null : (Object)Activator.CreateInstance(type);
				if (o != null)
				{
					o.name = name;
				}
				loaded[type + ":" + path] = o;
				if (o is GameObject prefab)
				{
					EngineLoop.PrefabLoaded?.Invoke(path, prefab);
				}
			}
			return o;
		}
	}
}
