// Stand-in for Unity's PlayerPrefs: kept in a JSON file under Application.persistentDataPath (engine stand-in).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> prefs;

		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();

		static string Get(string key, char kind) => Prefs.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;

		/// <summary>
		/// Each set rewrites the file at once, whereas Unity writes to disk on Save or when the app
		/// quits.
		/// </summary>
		public static void SetInt(string key, int value) => Set(key, "i" + value);

		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

		public static void SetString(string key, string value) => Set(key, "s" + value);

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
	}
}
