using System.Collections.Generic;
using manager;
using UnityEngine;

/// <summary>
/// Shows what an opened pack held, one PackRewardItem per reward (a new dog by its card), with its
/// RewardItem's icon and amount; the rewards are credited when the queue shows it, and Claim closes it.
/// </summary>
public class PackDialog : Dialog
{
	public GameObject gridView;

	public GameObject rewardItemPrefab;

	public UIButton claimBtn;

	public UILabel claimLabel;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public override void Show()
	{
		EventDelegate.Add(claimBtn.onClick, Hide);
		base.Show();
		claimLabel.text = StringsConstants.claim;
	}

	public override void InitRewardView(List<RewardData> listData)
	{
		base.InitRewardView(listData);
		NGUITools.DestroyChildren(gridView.transform);
		foreach (RewardData reward in listData)
		{
			PackRewardItem item = NGUITools.AddChild(gridView, rewardItemPrefab).GetComponent<PackRewardItem>();
			// A plain reward shows its icon and amount, a card its count beside it.
			RewardItem amount = item.GetComponent<RewardItem>();
			amount.Init(reward);
			if (reward.type.Equals(RewardManager.TYPE_CARD))
			{
				item.HideSimpleRewardContainer();
				item.Init(ShopDataManager.GetInstance().GetCardById(reward.valueObject.id));
				item.ShowNewDogCardContainer();
				amount.rewardLabel.text = "x" + reward.valueObject.count;
			}
		}
	}
}
