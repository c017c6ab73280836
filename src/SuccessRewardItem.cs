/*
 * Shows a reward's chest image. Init looks up the chest by the reward's id and, if found, stores
 * its URL and path. The next Update starts the load through AssetManager, and the completion
 * callback sets the texture from DataLoader's cache, keyed by the path.
 */
using loader;
using data;
using System;
using UnityEngine;

public class SuccessRewardItem : MonoBehaviour
{
	private RewardData rewardData;
	public UITexture chestTexture;
	private bool downloadImageChest = false;
	private String imgUrlChest = string.Empty;
	private String pathChest = string.Empty;

	public SuccessRewardItem()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		// The flag is cleared after one request, so each Init triggers a single load.
		if (downloadImageChest)
		{
			manager.AssetManager.GetInstance().LoadImage(imgUrlChest, pathChest, new manager.AssetManager.DownloadCompleted(ImgDownloadCompleteChest));
			downloadImageChest = false;
		}
	}

	public void ImgDownloadCompleteChest(String path)
	{
		// Falls back to a UITexture on the same object; if there is none, the loaded image is
		// ignored.
		if (chestTexture == null)
		{
			chestTexture = GetComponent<UITexture>();
			if (chestTexture == null)
			{
				return;
			}
		}
		chestTexture.mainTexture = DataLoader.getInstance().textures[path];
	}

	public void Init(RewardData data)
	{
		rewardData = data;
		ChestData chestData = manager.ChestManager.GetInstance().GetChestDataById(rewardData.valueObject.id);
		if (chestData != null)
		{
			InitChestImageLoad(chestData.Url, chestData.Path);
		}
	}

	public void InitChestImageLoad(String imgUrl, String path)
	{
		downloadImageChest = true;
		imgUrlChest = imgUrl;
		pathChest = path;
	}
}
