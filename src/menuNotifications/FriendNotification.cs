/*
 * Friends button badge driven only by pending gifts or friend requests.
 */
using UnityEngine;

namespace menuNotifications
{
    public class FriendNotification : MenuButtonsNotifications
    {
        // Update is called once per frame
        private void Update()
        {
        }

        public void UpdateNotifacationSign()
        {
            ShowNotificationSign(MustBeShown());
            // When no badge applies, the friends dialog's own request sign is hidden too, if that
            // dialog exists.
            if (!MustBeShown())
            {
                if (GameScene.instance.friendsDialogScript != null) GameScene.instance.friendsDialogScript.HideRequestNotificationSign();
            }
        }

        public bool MustBeShown()
        {
            if (FriendsNotification())
                return true;
            return false;
        }
    }
}
