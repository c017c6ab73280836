// Stand-in for Unity's script messages: finds a component's method by name, as Unity does, and calls it (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (!cache.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(Component) && t != null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						{
							found = m;
							break;
						}
					}
				}
				cache[(type, name)] = found;
			}
			return found;
		}

		internal static bool Call(object target, string name, object arg = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null)
			{
				return false;
			}
			try
			{
				ParameterInfo[] p = m.GetParameters();
				object r = m.Invoke(target, p.Length == 0 ? null : new[] { arg ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) });
				if (r is IEnumerator e && target is MonoBehaviour mb)
				{
					mb.StartCoroutine(e);
				}
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			catch (ArgumentException ex)
			{
				Debug.LogException(ex);
			}
			return true;
		}
	}
}
