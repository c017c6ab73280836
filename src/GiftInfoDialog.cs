using UnityEngine;

/// <summary>
/// Explains sending gifts to friends.
/// </summary>
public class GiftInfoDialog : Dialog
{
	public UILabel descriptionLabel;

	public void Init()
	{
		descriptionLabel.text = StringsConstants.gift_info_text;
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}
}
