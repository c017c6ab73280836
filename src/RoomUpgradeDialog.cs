using data;
using UnityEngine;

/// <summary>
/// Offers the current room's next level.
/// </summary>
public class RoomUpgradeDialog : Dialog
{
	public UILabel levelLabel;

	public CageLevelData cageLevelData { get; set; }

	public void Init(CageLevelData cageLevelData)
	{
		this.cageLevelData = cageLevelData;
		levelLabel.text = (DataManager.GetInstanse().GetUserCurCage().level + 1).ToString();
	}
}
