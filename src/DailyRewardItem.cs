using UnityEngine;

/// <summary>
/// One day's card in the daily reward dialog: the day and what it gives.
/// </summary>
public class DailyRewardItem : MonoBehaviour
{
	public UILabel dayLabel;

	public RewardItem rewardItem;

	public void Init(DailyRewardData data)
	{
		dayLabel.text = StringsConstants.day + data.day;
		rewardItem.Init(data);
	}
}
