using UnityEngine;

/// <summary>
/// Shows the cards the player got, as a pack's dialog shows its rewards, under its title.
/// </summary>
public class CardDialog : PackDialog
{
	public UILabel titleLabel;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public void SetTitle(string title)
	{
		titleLabel.text = title;
	}
}
