using UnityEngine;

/// <summary>
/// The prize wheel of dog cards.
/// </summary>
public class CarouselDialog : Dialog
{
	public UILabel titleLabel;
	public UILabel tapLabel;
	/// <summary>
	/// The carousel of cards that spins for the prize.
	/// </summary>
	public CreateCarousel carousel;

	/// <summary>
	/// Put ahead of the waiting dialogs.
	/// </summary>
	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_FIRST);
	}

	public void Init()
	{
		titleLabel.text = StringsConstants.spin_the_wheel;
		tapLabel.text = StringsConstants.tap_to_spin;
	}

	/// <summary>
	/// The wheel is spinning: the next tap stops it.
	/// </summary>
	public void ShowTapToStop()
	{
		tapLabel.text = StringsConstants.tap_to_stop;
	}

	/// <summary>
	/// The wheel has stopped on the prize: the next tap claims it.
	/// </summary>
	public void ShowStopedCarouselLabels()
	{
		tapLabel.text = StringsConstants.tap_to_claim;
	}
}
