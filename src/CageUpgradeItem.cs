using UnityEngine;

/// <summary>
/// One row of the room upgrade list: a room level, what it holds and the player level it needs.
/// </summary>
public class CageUpgradeItem : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel petCountLabel;
	public UILabel coinCapLabel;
	public UILabel unlockLabel;
	public GameObject currentMark;

	public void Init(int currentLevel, CageUpgrade cageUpgrade)
	{
		levelLabel.text = string.Format(StringsConstants.level_with_dynamic_value, cageUpgrade.level);
		petCountLabel.text = cageUpgrade.petCount.ToString();
		coinCapLabel.text = cageUpgrade.coinCap.ToString();
		// Levels above the room's current one still to be reached show the player level they need.
		unlockLabel.gameObject.SetActive(cageUpgrade.level > currentLevel);
		unlockLabel.text = string.Format(StringsConstants.unlock_at_pLayer_level_str, cageUpgrade.userLevel);
		currentMark.SetActive(cageUpgrade.level == currentLevel);
	}
}
