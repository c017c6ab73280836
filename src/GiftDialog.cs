using System.Collections.Generic;
using data;
using manager;
using UnityEngine;
using util;

/// <summary>
/// The gifts friends sent the player.
/// </summary>
public class GiftDialog : Dialog
{
	public UILabel countLabel;

	public IList<GiftData> gifts { get; set; }

	public void InitGiftDialog(IList<GiftData> gifts)
	{
		this.gifts = gifts;
		countLabel.text = gifts.Count.ToString();
	}

	/// <summary>
	/// Offers the first gift whose claim time is over in the claim dialog; its OK adds the gift's
	/// rewards and takes it off the list.
	/// </summary>
	public void ClaimGift()
	{
		GiftData gift = null;
		foreach (GiftData received in gifts)
		{
			if (received.ClaimTime <= 0)
			{
				gift = received;
				break;
			}
		}
		if (gift == null)
		{
			Util.ShowToastMassage(StringsConstants.have_no_gifts, Color.white, UtilConstants.TOAST_TIME);
			return;
		}
		List<string> rewards = new List<string>();
		foreach (RewardData reward in gift.rewardList)
		{
			rewards.Add(reward.valueObject.count + " " + reward.type);
		}
		DialogManager.GetInstance().ShowGiftClaimDialog(new OptimalData(), StringsConstants.gift, string.Format(StringsConstants.claim_gift, string.Join(", ", rewards)), delegate
		{
			// Taken off first, so the sync that follows tells the server the gift is claimed.
			gifts.Remove(gift);
			RewardManager.GetInstance().AddAllRewardsAndSync(gift.rewardList);
			countLabel.text = gifts.Count.ToString();
			DialogManager.GetInstance().HideGiftClaimDialog();
		}, DialogManager.GetInstance().HideGiftClaimDialog);
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}
}
