using UnityEngine;

/// <summary>
/// Shows the cards the player got.
/// </summary>
public class CardDialog : Dialog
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
