// Stand-in for Unity's Application: data folder, language, links and quitting (engine stand-in).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Always English here, unlike Unity, which reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit() => EngineLoop.QuitRequested = true;
	}

	public enum SystemLanguage
	{
		English
	}
}
