using data;
using UnityEngine;

/// <summary>
/// Offers a gift (a pet) to claim, or to sell for its price.
/// </summary>
public class GiftClaimDialog : Dialog
{
	public UILabel titleLabel;
	public UILabel descriptionLabel;
	public UILabel sellPriceLabel;
	public UISprite image;
	public UIButton buyBtn;
	public UIButton cancelBtn;

	public void setTitle(string title)
	{
		titleLabel.text = title;
	}

	public void setDescription(string description)
	{
		descriptionLabel.text = description;
	}

	/// <summary>
	/// Gifts show the gift box; the price line tells what the gift is worth.
	/// </summary>
	public void SetImage(OptimalData data)
	{
		image.spriteName = "gift_box";
	}

	public void setSellPrice(string price)
	{
		sellPriceLabel.text = price;
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}
}
