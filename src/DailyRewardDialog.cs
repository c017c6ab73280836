/*
 * Shows the daily reward dialog, which lists seven reward cards and grants the current day's
 * reward when the player collects or closes. InitRewardView rebuilds the grid from the first seven
 * entries. ClaimRewards looks up the reward for the user's last claimed day. For an ordinary
 * reward it adds the reward locally, notifies the server and resets that day marker, then hides
 * the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using manager;
using System;

public class DailyRewardDialog : Dialog {

    public UILabel title;
    public UILabel desc;
    public UIButton closeBtn;
    public UILabel nextRewardLabel;
    public UILabel nextRewardTimer;
    public GameObject nextRewardContainer;
    public UIButton collectBtn;
    public UILabel collectLabel;

    private RewardData dailyRewardData;


    public GameObject DailyRewardGridView;
    public GameObject DailyRewardItemPrefab;

    public override string openDialogSoundName {
        get { return SoundManager.REWARD_DIALOG_SOUND; }
        set { }
    }

    void Start() {
        title.text = StringsConstants.daily_reward;
        desc.text = StringsConstants.daily_reward_desc;
        nextRewardLabel.text = StringsConstants.next_reward_in;
        collectLabel.text = StringsConstants.collect;
        EventDelegate.Add(collectBtn.onClick, ClaimRewards);
        // Closing also claims, so the dialog cannot be dismissed without collecting.
        EventDelegate.Add(closeBtn.onClick, ClaimRewards);
    }

    public override void InitDialogMode() {
        // Registers the queue-last and force-show modes, which GetDialogModes returns to callers.
        dialogModes.Add(MODE_TYPE_QUEUE_LAST);
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }    

    public override void Show() {
        base.Show();
    }

    public void CreateCardsList(RewardData rewardData) {
        CreateRewardItem(rewardData);
    }

    public void CreateRewardItem(RewardData data) {
        try {
            DailyRewardItem rewardItem = NGUITools.AddChild(DailyRewardGridView, DailyRewardItemPrefab).GetComponent<DailyRewardItem>();
            // Throws if the entry is not a DailyRewardData; the error is logged before rethrowing.
            rewardItem.Init((DailyRewardData)data);
        }
        catch (Exception ex) {
            Debug.Log(ex.Message);
            Debug.Log(ex.StackTrace);
            throw ex;
        }      
    }

    public void ClearRewardsGridView() {
        while (DailyRewardGridView.transform.childCount > 0) {
            NGUITools.Destroy(DailyRewardGridView.transform.GetChild(0).gameObject);
        }
    }


    public override void Hide() {
        base.Hide();
    }

    public override void InitRewardView(List<RewardData> listData) {
        base.InitRewardView(listData);

        ClearRewardsGridView();
        gameScene = GameScene.instance;
        
        // Requires at least seven entries: a shorter list throws, and entries past the seventh are
        // ignored.
        for (int i = 0; i < 7; i++) {
            CreateCardsList(listData[i]);
        }


    }

    public void ClaimRewards() {
        // dailyRewards is keyed by the lastClaimedRewardDay string.
        DailyRewardData drd = (DailyRewardData)DataManager.GetInstanse().userData.dailyRewards[DataManager.GetInstanse().userData.lastClaimedRewardDay];

        // Rewards that are not ordinary are not granted here; the dialog only hides.
        if (drd.rewardType.Equals(DailyRewardData.ORDINARY)) {
            List<RewardData> dataList = new List<RewardData>();
            dataList.Add(drd);
            RewardManager.GetInstance().AddAllRewardsAndSync(dataList);

            HttpClientManager.RequestObject reqObj = new HttpClientManager.RequestObject();
            reqObj.onSuccess += ClaimDailyRewardHandle;
            HttpClientManager.getInstance().ClaimDailyReward(reqObj);

            // Set after the request is sent, so the next lookup in this method uses day "0".
            DataManager.GetInstanse().userData.lastClaimedRewardDay = "0";
        }


        Hide();
    }

    public void ClaimDailyRewardHandle(System.Object jsonObject) {
        gameScene.RunOnMainThread(delegate() {
        });
    }

}
