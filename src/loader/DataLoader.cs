using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using manager;
using UnityEngine;
using util;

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

		/// <summary>
		/// Downloads the pictures of shop packs (resources: pack id -> list of picture file names),
		/// keeps them as the packs' textures and calls onComplete once all are loaded.
		/// </summary>
		public void DownloadItemsResources(IDictionary resources, Action onComplete)
		{
			Dictionary<string, List<Texture>> packs = new Dictionary<string, List<Texture>>();
			int pending = 1;
			Action done = () =>
			{
				if (--pending == 0)
				{
					foreach (KeyValuePair<string, List<Texture>> pack in packs)
					{
						DataManager.GetInstanse().itemsTextureList[pack.Key] = pack.Value;
					}
					onComplete();
				}
			};
			foreach (DictionaryEntry pack in resources)
			{
				List<Texture> packTextures = packs[pack.Key.ToString()] = new List<Texture>();
				foreach (object file in (IList)pack.Value)
				{
					pending++;
					AssetManager.GetInstance().LoadImage(UtilConstants.SHOP_ITEMS_URL + file, UtilConstants.SHOP_ITEM_PATH, path =>
					{
						Texture texture;
						if (textures.TryGetValue(path, out texture))
						{
							packTextures.Add(texture);
						}
						done();
					});
				}
			}
			done();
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
