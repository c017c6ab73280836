/*
 * Loading overlay with a localized label and a one-shot onHide event. onLoadingHide calls the
 * subscribers, then clears them, so each subscription fires at most once.
 */
using Stores;
using UnityEngine;


public class Loading : MonoBehaviour {

	public UILabel loadingLabel;
	public event Dialog.DialogAction onHide;
	public bool isOpen = false;

	private bool isInputsDisabled = true;


	public void onLoadingHide()
	{
		if(onHide != null)
		{
			onHide();
			onHide = null;
		}
	}

	public void Init()
	{
		loadingLabel.text = StringsConstants.loading;
		
	}

	void OnTouchDown()
	{ 



	}
}
