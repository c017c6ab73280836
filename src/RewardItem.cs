/*
 * Fills one reward cell. Init resets the pending image and then picks a display by reward type.
 * Exp, coin, diamond, food and bone show a fixed sprite with the count, and creatures show a
 * texture downloaded by id. Any other type leaves the cell as it was. Card rarity colours, token
 * sprites and a deferred image load polled in Update are set through separate calls.
 */
using System;
using data;
using loader;
using manager;
using UnityEngine;
using util;

public class RewardItem : MonoBehaviour
{
	public UISprite rewardImage;

	public UILabel rewardLabel;

	public UITexture rewardTexture;

	public UITexture CardRewardTexture;

	/// <summary>
	/// URL and cache path for the deferred load; Init clears both.
	/// </summary>
	private string imgUrl = string.Empty;

	private string path = string.Empty;

	private bool downloadImage;

	private ChestData chestData;

	public Color commonColor;

	public Color uncommonColor;

	public Color epicColor;

	public Color legendaryColor;

	public Color rareColor;

	public UISprite CardBgDynamic;

	public UISprite CardBgInner;

	public UILabel rarity;

	public GameObject DefaultContainer;

	public GameObject CardContainer;

	public Color lightRarityTextColor;

	public Color darkRarityTextColor;

	/// <summary>
	/// Token id that selects the generic question sprite instead of a numbered one.
	/// </summary>
	private int DefaultTokenId = -1;

	private void Start()
	{
	}

	public void Init(RewardData data)
	{
		path = string.Empty;
		imgUrl = string.Empty;
		if (data.type.Equals(RewardManager.TYPE_EXP))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.spriteName = "exp";
			rewardLabel.text = data.valueObject.count.ToString();
			return;
		}
		if (data.type.Equals(RewardManager.TYPE_COIN))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.spriteName = "coin";
			rewardLabel.text = data.valueObject.count.ToString();
			return;
		}
		if (data.type.Equals(RewardManager.TYPE_DIAMOND))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.spriteName = "feather";
			rewardLabel.text = data.valueObject.count.ToString();
			return;
		}
		if (data.type.Equals(RewardManager.TYPE_FOOD))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.spriteName = "hungerIcon";
			rewardLabel.text = data.valueObject.count.ToString();
			return;
		}
		if (data.type.Equals(RewardManager.TYPE_BONE))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.spriteName = "bone";
			rewardLabel.text = data.valueObject.count.ToString();
			return;
		}
		// Only this type shows the texture instead of the sprite. The label shows the count while
		// the image loads asynchronously into rewardTexture.
		if (data.type.Equals(RewardManager.TYPE_CREATURE))
		{
			ShowDefaultContainer();
			rewardTexture.gameObject.SetActive(true);
			rewardImage.gameObject.SetActive(false);
			rewardLabel.text = data.valueObject.count.ToString();
			AssetManager.GetInstance().LoadImage(Util.getLoadUrlByType("dog_big", data.valueObject.id.ToString()), Util.getLoadPathByType("dog_big"), ImgDownloadComplete);
			return;
		}
	}

	public void ShowDefaultContainer()
	{
		DefaultContainer.SetActive(true);
	}

	public void ShowCardContainer()
	{
		CardContainer.SetActive(true);
	}

	/// <summary>
	/// RarityId 1 to 5 each set both backgrounds and the label, with dark text only for common. The
	/// ids are mutually exclusive, so at most one branch runs. Any other id leaves the colours
	/// untouched.
	/// </summary>
	public void SetCardDynamicBgColorByRarityId(ShopBirdData birdData)
	{
		if (birdData.RarityId == 1)
		{
			CardBgDynamic.color = commonColor;
			CardBgInner.color = commonColor;
			rarity.text = StringsConstants.rarity_common;
			rarity.color = darkRarityTextColor;
		}
		else if (birdData.RarityId == 2)
		{
			CardBgDynamic.color = uncommonColor;
			CardBgInner.color = uncommonColor;
			rarity.text = StringsConstants.rarity_uncommon;
			rarity.color = lightRarityTextColor;
		}
		if (birdData.RarityId == 3)
		{
			CardBgDynamic.color = rareColor;
			CardBgInner.color = rareColor;
			rarity.text = StringsConstants.rarity_rare;
			rarity.color = lightRarityTextColor;
		}
		if (birdData.RarityId == 4)
		{
			CardBgDynamic.color = epicColor;
			CardBgInner.color = epicColor;
			rarity.text = StringsConstants.rarity_epic;
			rarity.color = lightRarityTextColor;
		}
		if (birdData.RarityId == 5)
		{
			CardBgDynamic.color = legendaryColor;
			CardBgInner.color = legendaryColor;
			rarity.text = StringsConstants.rarity_legendary;
			rarity.color = lightRarityTextColor;
		}
	}

	/// <summary>
	/// Only stores the request; the next Update issues the load.
	/// </summary>
	public void InitChestImageLoad(string imgUrl, string path)
	{
		downloadImage = true;
		this.imgUrl = imgUrl;
		this.path = path;
	}

	public void ImgDownloadComplete(string path)
	{
		// Unity's overloaded equality makes this true once the component is destroyed, so a late
		// download callback does nothing.
		if (this == null)
		{
			return;
		}
		// Falls back to a UITexture on this object; if there is none, the image is dropped.
		if (rewardTexture == null)
		{
			rewardTexture = GetComponent<UITexture>();
			if (rewardTexture == null)
			{
				return;
			}
		}
		rewardTexture.mainTexture = DataLoader.getInstance().textures[path];
	}

	/// <summary>
	/// An id of -1 gives "questionToken"; any other id is appended, so 4 gives "gene_4".
	/// </summary>
	public void SetTokenImage(int tokeId)
	{
		if (tokeId == DefaultTokenId)
		{
			rewardImage.spriteName = "questionToken";
		}
		else
		{
			rewardImage.spriteName = "gene_" + tokeId;
		}
	}

	private void Update()
	{
		// The flag is cleared after one request, so each InitChestImageLoad call loads only once.
		if (downloadImage)
		{
			AssetManager.GetInstance().LoadImage(imgUrl, path, ImgDownloadComplete);
			downloadImage = false;
		}
	}
}
