using UnityEngine;

/// <summary>
/// The friends tab, headed by the player's name.
/// </summary>
public class FriendsTab : MonoBehaviour
{
	public UILabel userNameLabel;
	public UILabel giftLimitLabel;
	public UILabel giftTimerLabel;

	/// <summary>
	/// Shows the gifts left in this period out of the limit, e.g. "3/5".
	/// </summary>
	public void InitGiftLimitCount(int giftsLeft, int limit)
	{
		giftLimitLabel.text = giftsLeft + "/" + limit;
	}

	/// <summary>
	/// Shows the time until the gifting period ends and every friend may get a gift again.
	/// </summary>
	public void InitGiftTimerLimit(int remainingTime)
	{
		giftTimerLabel.text = util.Util.convertTimeInSecondsToString(remainingTime);
	}

	public void ClearGiftTimerLimit()
	{
		giftTimerLabel.text = string.Empty;
	}

	public void UserRenamed(string name)
	{
		userNameLabel.text = name;
	}

	/// <summary>
	/// The tab's info buttons: about friends, about sending gifts.
	/// </summary>
	public void FriendInfoBtnClick()
	{
		manager.DialogManager.GetInstance().ShowFriendPopupDialog();
	}

	public void GiftInfoBtnClick()
	{
		manager.DialogManager.GetInstance().ShowGiftPopupDialog();
	}
}
