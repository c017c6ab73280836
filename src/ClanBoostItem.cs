using data;
using UnityEngine;

/// <summary>
/// One club level in the boost list: the level, its boost, and a lock while the club is below it.
/// </summary>
public class ClanBoostItem : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel boostLabel;
	public GameObject lockedSign;

	public void InitClanBoostItem(ClubBoostData boostData, int level, int curClanLevel)
	{
		levelLabel.text = level.ToString();
		boostLabel.text = boostData.type + " +" + boostData.value;
		lockedSign.SetActive(level > curClanLevel);
	}
}
