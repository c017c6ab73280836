/*
 * Renames the player's current room. Show prefills the field with the current cage name, and
 * Rename sends a non-empty name with that cage's userCageId while the loading screen is up.
 * Success is handled on the main thread and stores the name on the cage and in the scene's cage
 * label.
 */
using data;
using manager;
using UnityEngine;
using util;

public class RenameCage : Dialog
{
	private string cageName;

	public UIInput input;

	public UILabel title;

	public UILabel renameTxt;

	public UILabel cancelTxt;

	private void Start()
	{
		gameScene = GameScene.instance;
	}

	public override void Show()
	{
		base.Show();
		input.value = DataManager.GetInstanse().GetUserCurCage().name;
		title.text = StringsConstants.change_room_name;
		renameTxt.text = StringsConstants.rename;
		cancelTxt.text = StringsConstants.cancel;
	}

	public void Rename()
	{
		if (input.value != string.Empty)
		{
			cageName = input.value;
			DialogManager.GetInstance().ShowLoadingScreen();
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += HandleSetCageName;
			// On failure only the loading screen is cleared, so the dialog stays open with the
			// typed name.
			requestObject.onError += delegate
			{
				DialogManager.GetInstance().HideLoadingScreen();
			};
			HttpClientManager.getInstance().SetCageName(DataManager.GetInstanse().GetUserCurCage().userCageId, cageName, requestObject);
		}
		else
		{
			Util.ShowToastMassage(StringsConstants.name_empty_hint, Color.white, UtilConstants.TOAST_TIME);
		}
	}

	private void HandleSetCageName(object jsonObject)
	{
		gameScene.RunOnMainThread(delegate
		{
			SetCageNameSuccess(jsonObject);
		});
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public void SetCageNameSuccess(object obj)
	{
		DialogManager.GetInstance().HideLoadingScreen();
		// GetUserCurCage is read again here, so the name goes to whichever cage is current when
		// the reply arrives.
		DataManager.GetInstanse().GetUserCurCage().name = cageName;
		gameScene.cageNameLabel.text = cageName;
		Hide();
	}

	public void Cancel()
	{
		Hide();
	}
}
