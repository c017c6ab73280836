using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// Downloads the asset bundles of the story chapters' prologues from the static host and keeps
	/// the prologue prefab of the current chapter.
	/// </summary>
	public class AssetBundleManager
	{
		private static AssetBundleManager instance;

		private static readonly HttpClient client = new HttpClient();

		/// <summary>
		/// One entry per chapter: { "bundle_name", "bundle_version", "bundle_type" }.
		/// </summary>
		public List<object> prologueList = new List<object>();

		private GameObject currentChapterPrologue;

		public static AssetBundleManager GetInstance()
		{
			if (instance == null)
			{
				instance = new AssetBundleManager();
			}
			return instance;
		}

		/// <summary>
		/// Fetches the bundle unless this version is already on disk, then loads its prefab.
		/// </summary>
		public void Download(string bundleName, int bundleVersion, string bundleType)
		{
			string folder = Application.persistentDataPath + "/bundles/" + bundleType;
			string path = folder + "/" + bundleName + "_" + bundleVersion;
			if (File.Exists(path))
			{
				currentChapterPrologue = Resources.Load<GameObject>(bundleName);
				return;
			}
			string url = HttpClientManager.ServerUrl(UtilConstants.STATIC_HOST_URL + "bundles/" + bundleType + "/" + bundleName);
			Task.Run(async () =>
			{
				try
				{
					byte[] bytes = await client.GetByteArrayAsync(url);
					Directory.CreateDirectory(folder);
					File.WriteAllBytes(path, bytes);
					GlobalScene.instance.RunOnMainThread(() => currentChapterPrologue = Resources.Load<GameObject>(bundleName));
				}
				catch (Exception e)
				{
					Debug.LogError("Download of " + url + " failed: " + e.Message);
				}
			});
		}

		public GameObject getCurrentChapterPrologue()
		{
			return currentChapterPrologue;
		}
	}
}
