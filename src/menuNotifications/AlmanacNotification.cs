/*
 * Almanac button badge that shows how many unlocked cards still have unclaimed rewards, in place
 * of the base class's exclamation mark.
 */
using data;
using manager;
using UnityEngine;

namespace menuNotifications
{
    public class AlmanacNotification : MenuButtonsNotifications
    {
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// Hides the base method instead of overriding it, so this count version runs only through
        /// references of this type. Unlike MustBeShown, it does not check the tutorial. With three
        /// pending cards the sign reads "3".
        /// </summary>
        public void UpdateNotifacationSign()
        {
            var cardNotificationsCount = 0;

            // Count the unlocked cards whose rewards are not claimed yet
            foreach (var i in DataManager.GetInstanse().userData.userCardDataList)
            {
                if (!i.rewardsClaimd && DataManager.GetInstanse().userData.userUnlockedPetIds.Contains(i.id.ToString()))
                {
                    cardNotificationsCount++;
                }
            }

            if (cardNotificationsCount > 0)
            {
                ShowNotificationSign(true);
                notificationSign.text = cardNotificationsCount.ToString();
            }
            else
            {
                ShowNotificationSign(false);
            }
        }

        public bool MustBeShown()
        {
            return AlmanacNotification();
        }
    }
}
