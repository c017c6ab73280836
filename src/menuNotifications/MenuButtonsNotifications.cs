/*
 * Base for menu button badges. Each frame, Update recomputes whether the badge applies and writes
 * the exclamation text into it. The two subclasses declare methods with the same names, which hide
 * these instead of overriding them.
 */
using System;
using data;
using manager;
using UnityEngine;
using util;

namespace menuNotifications
{
    public class MenuButtonsNotifications : MonoBehaviour
    {
        public UISprite notification;
        public UILabel notificationSign;

        // Use this for initialization
        private void Start()
        {
			notificationSign.text = StringsConstants.exclamation_sign;
        }

        // Update is called once per frame
        private void Update()
        {
			UpdateNotifacationSign();
        }

        public string NotificationText()
        {
			return StringsConstants.exclamation_sign;
        }
            
        public void UpdateNotifacationSign()
        {
            ShowNotificationSign(MustBeShown());
			notificationSign.text = NotificationText();
        }

        public void ShowNotificationSign(bool a)
        {
            if (a)
            {
                notification.gameObject.SetActive(true);
                // Each call with true replays the punch-scale effect on the label.
                Util.PunchScaleGO(notificationSign.gameObject);
            }
            else
            {
                notification.gameObject.SetActive(false);
            }
        }

        public bool MustBeShown()
        {
            return FriendsNotification() || AlmanacNotification();
        }

        public bool FriendsNotification()
        {
            // && binds tighter than ||, so this is true only in interaction mode and when there is
            // at least one gift or one received friend request.
            return DataManager.GetInstanse().userData.giftsList.Count > 0 && GameModeManager.instance.IsInteractionMode() || FriendsManager.GetInstance().receivedRequestsList.Count > 0 && GameModeManager.instance.IsInteractionMode();
        }

        public bool AlmanacNotification()
        {
            // there is no adult cards, so don't show notification on almanac
            if (!PreferenceManager.getInstance().IsTutorialPassed())
            {
                return false;
            }
            // A card counts when its rewards are unclaimed and its id, as a string, is in
            // userUnlockedPetIds. One such card is enough.
            var cardNotificationsCount = 0;

            foreach (var i in DataManager.GetInstanse().userData.userCardDataList)
            {
                if (!i.rewardsClaimd && DataManager.GetInstanse().userData.userUnlockedPetIds.Contains(i.id.ToString()))
                {
                    cardNotificationsCount++;
                }
            }
            if (cardNotificationsCount > 0)
            {
                return true;
            }

            return false;
        }
    }
}
