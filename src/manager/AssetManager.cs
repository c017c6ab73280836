using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using loader;
using UnityEngine;

namespace manager
{
	/// <summary>
	/// Downloads pictures from the static host into local folders and loads them as textures; a
	/// picture already on disk is not downloaded again.
	/// </summary>
	public class AssetManager
	{
		public delegate void DownloadCompleted(string path);

		public delegate void DownloadParamCompleted(string path, object param);

		private static AssetManager instance;

		private static readonly HttpClient client = new HttpClient();

		/// <summary>
		/// Callbacks of downloads still running; ClearDownloadDataList drops them.
		/// </summary>
		private readonly List<DownloadCompleted> pending = new List<DownloadCompleted>();

		public static AssetManager GetInstance()
		{
			if (instance == null)
			{
				instance = new AssetManager();
			}
			return instance;
		}

		public void LoadImage(string url, string folder, DownloadCompleted downloadCompleted)
		{
			Download(url, folder, false, downloadCompleted);
		}

		/// <summary>
		/// Like LoadImage, handing param back to the callback; forceDownload fetches the picture
		/// again even when it is on disk.
		/// </summary>
		public void DownloadParam(string url, string folder, bool forceDownload, DownloadParamCompleted downloadCompleted, object param)
		{
			Download(url, folder, forceDownload, path => downloadCompleted(path, param));
		}

		public void Download(string url, string folder, bool forceDownload, DownloadCompleted downloadCompleted)
		{
			string path = folder + url.Substring(url.LastIndexOf("/"));
			if (!forceDownload && File.Exists(path))
			{
				Loaded(path, false, downloadCompleted);
				return;
			}
			lock (pending)
			{
				pending.Add(downloadCompleted);
			}
			string address = HttpClientManager.ServerUrl(url);
			Task.Run(async () =>
			{
				try
				{
					byte[] bytes = await client.GetByteArrayAsync(address);
					Directory.CreateDirectory(folder);
					File.WriteAllBytes(path, bytes);
					GlobalScene.instance.RunOnMainThread(() =>
					{
						bool wanted;
						lock (pending)
						{
							wanted = pending.Remove(downloadCompleted);
						}
						if (wanted)
						{
							Loaded(path, forceDownload, downloadCompleted);
						}
					});
				}
				catch (Exception e)
				{
					lock (pending)
					{
						pending.Remove(downloadCompleted);
					}
					Debug.LogError("Download of " + address + " failed: " + e.Message);
				}
			});
		}

		public void ClearDownloadDataList()
		{
			lock (pending)
			{
				pending.Clear();
			}
		}

		private void Loaded(string path, bool reload, DownloadCompleted downloadCompleted)
		{
			if (reload || !DataLoader.getInstance().textures.ContainsKey(path))
			{
				DataLoader.getInstance().LoadTexture(path);
			}
			if (downloadCompleted != null)
			{
				downloadCompleted(path);
			}
		}
	}
}
