/*
 * Limits how many friends can be sent a gift within a timed phase, and sends the gifts. Start
 * reads the count limit and phase length from config data, then InitGiftLimits shows the remaining
 * count and, if phase time remains, starts a timer. SendGiftToFriend checks the limit and requests
 * a random reward gift over HTTP. On success the callback moves to the main thread, records the
 * receiver as blocked and refreshes the limits. Each timer completion counts remainingTime down;
 * at zero the blocked list is cleared and a new phase of limitTimer begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace manager
{
    public class GiftGameObject : MonoBehaviour
    {
        public static GiftGameObject instance;
        public util.Timer giftTimer { get; set; }
        /// <summary>
        /// Time left in the current gifting phase, read from userData and written back to it on
        /// each tick; the refusal toast formats it with convertTimeInSecondsToString.
        /// </summary>
        public int remainingTime { get; set; }
        public int limitCount { get; set; }
        public int limitTimer { get; set; }

        // Use this for initialization
        void Start()
        {
            limitCount = DataManager.GetInstanse().userData.configData.sentGiftsLimit;
            limitTimer = DataManager.GetInstanse().userData.configData.sentGiftsTimer;
            InitGiftLimits();
        }

        // Update is called once per frame
        void Update()
        {

        }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                // Removes only the duplicate component, keeping the first instance.
                Destroy(this);
            }
        }

        public static void ClearInstance()
        {
            instance = null;
        }

        public void SetGiftDialog()
        {
            DialogManager.GetInstance().ShowGiftDialog(DataManager.GetInstanse().userData.giftsList);
        }

        public void SendGiftToFriend(int friendId)
        {
            if (DataManager.GetInstanse().userData.configData.enableGifts && CheckGiftLimit(friendId))
            {
                List<RewardData> giftType = GetRandomGiftType();
                DialogManager.GetInstance().ShowLoadingScreen();
                HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
                requestObject.onSuccess += new HttpClientManager.RequestOnSuccess(OnSuccess);
                HttpClientManager.getInstance().AddGiftForFriend(friendId.ToString(), giftType, requestObject);
            }
            else
            {
                // Reached both when gifts are disabled and when the limit check fails, and in both
                // cases shows the remaining phase time.
                util.Util.ShowToastMassage(StringsConstants.cant_put_gift + util.Util.convertTimeInSecondsToString(remainingTime), Color.white, util.UtilConstants.TOAST_TIME);
            }
        }

        public void OnSuccess(System.Object jsonObject)
        {
            // The success callback does not touch scene objects itself; it hands the work to
            // GameScene.RunOnMainThread.
            GameScene.instance.RunOnMainThread(delegate
            {
                AddGiftForFriendSuccess(jsonObject);
            });
        }

        public void AddGiftForFriendSuccess(System.Object jsonObject)
        {
            IDictionary json = jsonObject as IDictionary;
            GoalManager.getInstance().HandleGoal(28);
            DialogManager.GetInstance().HideLoadingScreen();
            // Records the receiver from the response, so CheckGiftLimit refuses a second gift to
            // that friend this phase.
            DataManager.GetInstanse().userData.giftBlockedFriends.Add(util.Util.OptInt(json, "receiver_id"));
            InitGiftLimits();
        }

        public List<RewardData> GetRandomGiftType()
        {
            List<RewardData> giftData = new List<RewardData>();
            List<RewardData> tempGiftData = DataManager.GetInstanse().userData.configData.giftsRewardList;
            // Integer Random.Range excludes the upper bound, so with 3 rewards the index is 0, 1
            // or 2; with an empty list the indexing throws.
            int index = UnityEngine.Random.Range(0, tempGiftData.Count);
            giftData.Add(tempGiftData[index]);            
            return giftData;
        }

        public bool CheckGiftLimit(int friendId)
        {
            // With limitCount 5, the fifth gifted friend makes the count equal 5, and every later
            // gift is refused. A friend already in the list is refused at any count.
            if (DataManager.GetInstanse().userData.giftBlockedFriends.Count == limitCount || DataManager.GetInstanse().userData.giftBlockedFriends.Contains(friendId))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void InitGiftLimits()
        {
            // Passes the gifts left and the total; for example, limit 5 with 2 blocked shows 3 of
            // 5.
            GameScene.instance.friendsDialogScript.friendsTabScript.InitGiftLimitCount(limitCount - DataManager.GetInstanse().userData.giftBlockedFriends.Count,limitCount);
            remainingTime = DataManager.GetInstanse().userData.remainingTimeForGiftingPhase;
            if (remainingTime > 0)
            {
                InitGiftTimer();
            }
        }

        public void InitGiftTimer()
        {
            // The timer is built and its handler subscribed only once, so repeated calls restart
            // it instead of adding handlers.
            if (giftTimer == null)
            {
                giftTimer = new util.Timer(1, true);
                giftTimer.completeTimerHandler += new util.TimerCompleteHandler(GiftTimerCompleteHandler);
                GameScene.instance.AddUpdateable(giftTimer);                
            }
            giftTimer.start();
        }

        public void GiftTimerCompleteHandler()
        {
            if (remainingTime > 0)
            {
                remainingTime--;
                DataManager.GetInstanse().userData.remainingTimeForGiftingPhase = remainingTime;
                // The countdown is shown only while the limit is used up; otherwise it is cleared.
                if (DataManager.GetInstanse().userData.giftBlockedFriends.Count == limitCount)
                    GameScene.instance.friendsDialogScript.friendsTabScript.InitGiftTimerLimit(remainingTime);
                else
                    GameScene.instance.friendsDialogScript.friendsTabScript.ClearGiftTimerLimit();
            }
            else
            {
                // At zero a new phase begins: its length is stored, blocked friends are cleared
                // and the count shows the full limit.
                DataManager.GetInstanse().userData.remainingTimeForGiftingPhase = limitTimer;
                GameScene.instance.friendsDialogScript.friendsTabScript.ClearGiftTimerLimit();
                DataManager.GetInstanse().userData.giftBlockedFriends.Clear();                
                GameScene.instance.friendsDialogScript.friendsTabScript.InitGiftLimitCount(limitCount - DataManager.GetInstanse().userData.giftBlockedFriends.Count, limitCount);
                // Re-reads the reset time, so with a positive limitTimer the timer starts again
                // for the new phase.
                InitGiftLimits();
            }
        }
    }
}
