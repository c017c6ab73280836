/*
 * Lets the player change their own display name. RenameUser rejects an empty field with a toast;
 * otherwise it shows the loading screen and sends the name, and the response is handled on the
 * main thread. Start caches the profile tab's name label. A successful rename updates that label
 * along with the stored user data, the friends tab and the has-name preference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using data;
using manager;
using UnityEngine;
using util;

public class Rename : Dialog
{
	private string curName;

	private UILabel userName;

	public UIInput input;

	private bool isClicked;

	public UILabel title;

	public UILabel renameTxt;

	public UILabel cancelTxt;

	private void Start()
	{
		gameScene = GameScene.instance;
		userName = gameScene.friendsDialogScript.profileTabScript.userName;
		input.isSelected = false;
	}

	public override void Show()
	{
		base.Show();
		// The field starts empty on each opening.
		input.value = string.Empty;
		title.text = StringsConstants.change_user_name.ToUpper();
		renameTxt.text = StringsConstants.rename;
		cancelTxt.text = StringsConstants.cancel;
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public void RenameUser()
	{
		// Only the exact empty string is refused; a name made of spaces is still sent.
		if (input.value != string.Empty)
		{
			curName = input.value;
			DialogManager.GetInstance().ShowLoadingScreen();
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += HandleSetUserName;
			// A failed request clears the loading screen; the dialog stays open for another try.
			requestObject.onError += delegate
			{
				gameScene.RunOnMainThread(delegate
				{
					DialogManager.GetInstance().HideLoadingScreen();
				});
			};
			HttpClientManager.getInstance().RenameUser(curName, requestObject);
		}
		else
		{
			Util.ShowToastMassage(StringsConstants.name_empty_hint, Color.white, UtilConstants.TOAST_TIME);
		}
	}

	private void HandleSetUserName(object jsonObject)
	{
		gameScene.RunOnMainThread(delegate
		{
			SetUserNameSuccess(jsonObject);
		});
	}

	public void SetUserNameSuccess(object obj)
	{
		string a = Util.OptString((IDictionary)obj, "name", string.Empty);
		// If the name in the response equals the stored first name, the rename counts as failed. A
		// missing "name" key yields an empty string, which fails only when firstName is empty too.
		// Otherwise the locally kept curName, not the response value, is stored.
		if (a.Equals(DataManager.GetInstanse().userData.firstName))
		{
			DialogManager.GetInstance().HideLoadingScreen();
			Util.ShowToastMassage(StringsConstants.user_rename_failed, Color.white, UtilConstants.TOAST_TIME);
			return;
		}
		DialogManager.GetInstance().HideLoadingScreen();
		DataManager.GetInstanse().userData.firstName = curName;
		DataManager.GetInstanse().userData.userFriendData.FirstName = curName;
		userName.text = curName;
		gameScene.friendsDialogScript.friendsTabScript.UserRenamed(curName);
		Util.ShowToastMassage(StringsConstants.user_rename_success, Color.white, UtilConstants.TOAST_TIME);
		PreferenceManager.getInstance().SetHasName(true);
		// Opens the friends dialog when it is not already open, before this dialog hides.
		if (!gameScene.friendsDialogScript.IsOpen)
		{
			DialogManager.GetInstance().ShowFriendsDialog(true, string.Empty);
		}
		Hide();
	}

	public override void Hide()
	{
		base.Hide();
	}
}
