/*
 * Shows the rewards for a completed goal. InitRewardView takes the first entry's containerData for
 * the title and goal image, clears the grid and adds a tilted row for each reward except chest and
 * card types. The goal image loads through Update rather than at once. Hide clears the title,
 * images and containerData for the next opening.
 */
using System;
using System.Collections.Generic;
using loader;
using manager;
using UnityEngine;
using util;

public class RewardDialog : Dialog
{
	public GameObject gridView;

	public GameObject rewardItemPrefab;

	private UITable uiGrid;

	public UILabel rewardTitle;

	public UITexture IconTextureGoal;

	private bool downloadImageGoal;

	public ObjectData containerData;

	public UILabel rewardstext;

	public UILabel goalCompletedText;

	public UILabel okBtnLabel;

	private IList<RewardItem> rewardItemList = new List<RewardItem>();

	private IList<RewardData> rewardDataList = new List<RewardData>();

	/// <summary>
	/// The getter always returns the reward sound; any assigned value is dropped.
	/// </summary>
	public override string openDialogSoundName
	{
		get
		{
			return SoundManager.REWARD_DIALOG_SOUND;
		}
		set
		{
		}
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public override void Show()
	{
		base.Show();
		rewardstext.text = StringsConstants.rewards_text;
		goalCompletedText.text = StringsConstants.goal_completed;
		okBtnLabel.text = StringsConstants.ok;
	}

	public void SetTitle(ObjectData containerData)
	{
		if (containerData != null)
		{
			rewardTitle.text = containerData.Title;
		}
	}

	private void Update()
	{
		// While containerData is set and mainTexture stays null, the flag is re-armed right after
		// each request, so a load is issued every frame until the texture arrives. Hide nulls
		// containerData to stop it.
		if (downloadImageGoal && containerData != null)
		{
			AssetManager.GetInstance().LoadImage(Util.getLoadUrlByType("goal", containerData.ImgUrl), Util.getLoadPathByType("goal"), ImgDownloadCompleteGoal);
			downloadImageGoal = false;
		}
		if (IconTextureGoal.mainTexture == null && !downloadImageGoal)
		{
			downloadImageGoal = true;
		}
	}

	public void ResetTitle()
	{
		rewardTitle.text = string.Empty;
	}

	public void SetItemImage(ObjectData containerData)
	{
		IconTextureGoal.gameObject.SetActive(true);
		InitImageLoad(containerData);
	}

	public void InitImageLoad(ObjectData containerData)
	{
		downloadImageGoal = true;
		this.containerData = containerData;
	}

	public void ImgDownloadCompleteGoal(string path)
	{
		if (IconTextureGoal == null)
		{
			// Falls back to a UITexture on this object; if there is none, the result is dropped.
			IconTextureGoal = GetComponent<UITexture>();
			if (IconTextureGoal == null)
			{
				return;
			}
		}
		IconTextureGoal.mainTexture = DataLoader.getInstance().textures[path];
	}

	public override void InitRewardView(List<RewardData> listData)
	{
		// listData must hold at least one entry; only the first entry's containerData feeds the
		// title and image.
		containerData = listData[0].containerData;
		SetItemImage(containerData);
		SetTitle(containerData);
		ClearrewardView();
		gameScene = GameScene.instance;
		uiGrid = gridView.GetComponent<UITable>();
		rewardDataList = listData;
		CreateRewardsList();
		uiGrid.Reposition();
	}

	public void CreateRewardsList()
	{
		for (int i = 0; i < rewardDataList.Count; i++)
		{
			if (!rewardDataList[i].type.Equals(RewardManager.TYPE_CHEST) && !rewardDataList[i].type.Equals(RewardManager.TYPE_CARD))
			{
				CreateRewardItem(rewardDataList[i], i);
			}
		}
		uiGrid.Reposition();
	}

	public void ClearrewardView()
	{
		rewardItemList.Clear();
		while (gridView.transform.childCount > 0)
		{
			NGUITools.Destroy(gridView.transform.GetChild(0).gameObject);
		}
	}

	public void CreateRewardItem(RewardData data, int index)
	{
		try
		{
			RewardItem component = NGUITools.AddChild(gridView, rewardItemPrefab).GetComponent<RewardItem>();
			component.Init(data);
			// The index is the position in rewardDataList and counts skipped chest and card
			// entries. For coin, chest, exp, the coin (0) and the exp (2) both tilt 3.2 degrees.
			if (index % 2 == 0)
			{
				component.transform.Rotate(new Vector3(0f, 0f, 3.2f));
			}
			else
			{
				component.transform.Rotate(new Vector3(0f, 0f, -1.2f));
			}
			rewardItemList.Add(component);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			Debug.Log(ex.StackTrace);
			throw ex;
		}
		uiGrid.Reposition();
	}

	/// <summary>
	/// Only the card textures are cleared; rewardTexture keeps its image.
	/// </summary>
	public void ResetRewardItemListTextures()
	{
		for (int i = 0; i < rewardItemList.Count; i++)
		{
			if (rewardItemList[i].CardRewardTexture.mainTexture != null)
			{
				rewardItemList[i].CardRewardTexture.mainTexture = null;
			}
		}
	}

	public override void Hide()
	{
		base.Hide();
		ResetTitle();
		IconTextureGoal.mainTexture = null;
		ResetRewardItemListTextures();
		containerData = null;
	}
}
