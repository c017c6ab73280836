using UnityEngine;

/// <summary>
/// The player's profile and friends, one tab at a time.
/// </summary>
public class FriendsDialog : Dialog
{
	public ProfileTab profileTabScript;
	public FriendsTab friendsTabScript;
	public RequestPanelScript requestPanelScript;
	/// <summary>
	/// The badge on the requests tab while a request waits for an answer.
	/// </summary>
	public GameObject requestNotificationSign;

	public void HideRequestNotificationSign()
	{
		requestNotificationSign.SetActive(false);
	}

	public void ProfileTabSelected()
	{
		profileTabScript.gameObject.SetActive(true);
		friendsTabScript.gameObject.SetActive(false);
	}

	public void CommunityTabSelected(string name)
	{
		profileTabScript.gameObject.SetActive(false);
		friendsTabScript.gameObject.SetActive(true);
	}
}
