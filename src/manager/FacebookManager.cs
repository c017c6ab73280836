using Facebook.Unity;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// Facebook sign-in, invites and the Facebook avatar. Everything needs a signed-in session.
	/// </summary>
	public class FacebookManager
	{
		private static FacebookManager instance;

		public string userPicUrl = string.Empty;

		public static FacebookManager GetInstance()
		{
			if (instance == null)
			{
				instance = new FacebookManager();
			}
			return instance;
		}

		public void FacebookLogin()
		{
			if (!FB.IsLoggedIn)
			{
				Debug.Log("Facebook sign-in failed");
				return;
			}
			AnalyticsManager.instance.LogEventSignUp(AnalyticsManager.EVENT_FB_SIGNUP, "facebook");
		}

		public void FacebookInvaite()
		{
			if (!FB.IsLoggedIn)
			{
				FacebookLogin();
				return;
			}
			// The profile's invite button opens the invite dialog, with the invite event's steps, in
			// place of the friends dialog.
			if (!GameScene.instance.facebookInviteDialog.IsOpen)
			{
				DialogManager.GetInstance().HideFriendsDialog();
				DialogManager.GetInstance().ShowInviteFriendsDialog();
				return;
			}
			AnalyticsManager.instance.LogBaseParrams(AnalyticsManager.EVENT_INVITE_FRIEND);
		}

		public void LogOut()
		{
			userPicUrl = string.Empty;
			DataManager.GetInstanse().userData.fbId = string.Empty;
		}

		public void SetFbAvatar(UITexture picture)
		{
			AssetManager.GetInstance().LoadImage(userPicUrl, Util.getLoadPathByType("avatar"), path => picture.mainTexture = new WWW("file://" + path).texture);
		}
	}
}
