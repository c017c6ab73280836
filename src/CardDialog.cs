using UnityEngine;

/// <summary>
/// Shows the cards the player got.
/// </summary>
public class CardDialog : Dialog
{
	public UILabel titleLabel;

	public void SetTitle(string title)
	{
		titleLabel.text = title;
	}
}
