using data;
using UnityEngine;

/// <summary>
/// A popup beside a chest's button telling what the chest may hold: one PossibleRewardItem a reward.
/// </summary>
public class PossibleContentDialog : Dialog
{
	public UILabel titleLabel;

	public GameObject gridView;

	public GameObject possibleRewardItemPrefab;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}

	public void Init(GameObject btnPosition, ChestData chestData)
	{
		transform.position = btnPosition.transform.position;
		titleLabel.text = chestData.name;
		NGUITools.DestroyChildren(gridView.transform);
		foreach (RewardData reward in chestData.rewardList)
		{
			NGUITools.AddChild(gridView, possibleRewardItemPrefab).GetComponent<PossibleRewardItem>().Init(reward);
		}
	}
}
