using UnityEngine;

/// <summary>
/// The prize wheel of dog cards.
/// </summary>
public class CarouselDialog : Dialog
{
	public UILabel titleLabel;

	public void Init()
	{
		titleLabel.text = StringsConstants.spin_the_wheel;
	}
}
