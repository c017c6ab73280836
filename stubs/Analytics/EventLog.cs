// Shared by the analytics stand-ins (Unity Analytics, Firebase, DevToDev): prints one event with its parameters on one line to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
	internal static class EventLog
	{
		internal static void Print(string line, object data = null)
		{
			Console.WriteLine("[analytics] " + line + (data == null ? "" : " " + Text(data)));
		}

		static string Text(object o)
		{
			if (o is string || !(o is IEnumerable l))
			{
				return Convert.ToString(o, CultureInfo.InvariantCulture);
			}
			List<string> parts = new List<string>();
			if (o is IDictionary d)
			{
				foreach (DictionaryEntry e in d)
				{
					parts.Add(e.Key + "=" + Text(e.Value));
				}
			}
			else
			{
				foreach (object i in l)
				{
					parts.Add(Text(i));
				}
			}
			return "{" + string.Join(", ", parts) + "}";
		}
	}
}
