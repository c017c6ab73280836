using UnityEngine;

/// <summary>
/// One reward of a quest or a dog unlock: its icon and "xN".
/// </summary>
public class QuestReward : MonoBehaviour
{
	public UISprite icon;
	public UILabel countLabel;

	public void Init(RewardData data)
	{
		icon.spriteName = data.type;
		countLabel.text = "x" + data.valueObject.count;
	}
}
