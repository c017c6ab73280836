using System.Linq;
using manager;
using UnityEngine;

/// <summary>
/// The player's profile and friends, one tab at a time.
/// </summary>
public class FriendsDialog : Dialog
{
	public ProfileTab profileTabScript;
	public FriendsTab friendsTabScript;
	public CommunityTab communityTabScript;
	public RequestPanelScript requestPanelScript;
	public GiftGameObject giftGameObject;
	/// <summary>
	/// The badge on the requests tab while a request waits for an answer.
	/// </summary>
	public GameObject requestNotificationSign;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public void HideRequestNotificationSign()
	{
		requestNotificationSign.SetActive(false);
	}

	public void ProfileTabSelected()
	{
		profileTabScript.gameObject.SetActive(true);
		friendsTabScript.gameObject.SetActive(false);
		profileTabScript.UpdateProfile();
	}

	/// <summary>
	/// The friends tab: users found by name (random users when the name is empty) and the
	/// requests that wait for an answer.
	/// </summary>
	public void CommunityTabSelected(string name)
	{
		profileTabScript.gameObject.SetActive(false);
		friendsTabScript.gameObject.SetActive(true);
		friendsTabScript.UserRenamed(DataManager.GetInstanse().userData.firstName);
		communityTabScript.InitCommunityView(string.IsNullOrEmpty(name) ? null : name);
		requestPanelScript.InitRequestView(FriendsManager.GetInstance().receivedRequestsList.Concat(FriendsManager.GetInstance().sentRequestsList).ToList());
	}
}
