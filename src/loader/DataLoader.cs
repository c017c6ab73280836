using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace loader
{
	/// <summary>
	/// The textures loaded from downloaded picture files, keyed by file path.
	/// </summary>
	public class DataLoader
	{
		private static DataLoader instance;

		public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public static DataLoader getInstance()
		{
			if (instance == null)
			{
				instance = new DataLoader();
			}
			return instance;
		}

		public void LoadTexture(string path)
		{
			if (File.Exists(path))
			{
				textures[path] = new Texture2D { name = Path.GetFileNameWithoutExtension(path) };
			}
		}
	}
}
