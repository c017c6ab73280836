using System.Collections.Generic;
using data;
using UnityEngine;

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
}
