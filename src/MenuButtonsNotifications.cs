/*
 * Drives the menu button's attention badge. Each frame, in interaction mode, the badge shows and
 * its sign gets a punch-scale when there are pending gifts or received friend requests. Otherwise
 * the badge is hidden and the friends dialog, if present, hides its request sign. userData is
 * cached in Start, so Update relies on Start having run.
 */
using data;
using UnityEngine;

public class MenuButtonsNotifications : MonoBehaviour {

    private UserData userData;
    public UISprite notification;
    public UILabel notificationSign;
    // Use this for initialization
    void Start () {
        userData = DataManager.GetInstanse().userData;


        notificationSign.text = StringsConstants.exclamation_sign;
    }
	
	// Update is called once per frame
	void Update () {
		// Gifts are checked first; both branches do the same thing.
		if(userData.giftsList.Count > 0 && manager.GameModeManager.instance.IsInteractionMode())
        {
            notification.gameObject.SetActive(true);
            util.Util.PunchScaleGO(notificationSign.gameObject);
		}
        else if(manager.FriendsManager.GetInstance().receivedRequestsList.Count > 0 && manager.GameModeManager.instance.IsInteractionMode())
		{
            notification.gameObject.SetActive(true);
			util.Util.PunchScaleGO(notificationSign.gameObject);
		}
        else
        {
            notification.gameObject.SetActive(false);
            if(GameScene.instance.friendsDialogScript != null)
            {
                GameScene.instance.friendsDialogScript.HideRequestNotificationSign();
            }
        }
    }
}
