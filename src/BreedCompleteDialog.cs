using manager;
using UnityEngine;

/// <summary>
/// Tells the breeding is done; its button opens the prize carousel with the puppy.
/// </summary>
public class BreedCompleteDialog : Dialog
{
	public UIButton okBtn;

	void Start()
	{
		EventDelegate.Add(okBtn.onClick, Hide);
		EventDelegate.Add(okBtn.onClick, DialogManager.GetInstance().ShowCarouselPopupDialog);
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}
}
