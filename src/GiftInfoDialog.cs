using UnityEngine;

/// <summary>
/// Explains sending gifts to friends.
/// </summary>
public class GiftInfoDialog : Dialog
{
	public UILabel descriptionLabel;

	public void Init()
	{
		descriptionLabel.text = StringsConstants.loading_scene_10;
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}
}
