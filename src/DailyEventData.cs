/*
 * Builds one daily event from a dictionary. It reads the ids, then prefers the localized title and
 * description for dailyEventId, falling back to the dictionary's own name and description. Each
 * entry under event_rewards becomes a DailyRewardData whose day is the entry's key. The image URLs
 * are then derived from the event id.
 */
using System.Collections;
using System.Collections.Generic;
using util;
using manager;

public class DailyEventData
{
    public int id;
    public int dailyEventId;
    public string name;
    public string description;
    public string url;
    public string path;
    public string eventTabUrl;
    public int claimedDateSeconds;
    public int timeToNext;
    private string TAB_ICON = "tab_icon_";

    public List<RewardData> rewardsList =  new List<RewardData>();

    public DailyEventData(IDictionary eventData)
    {
        id = Util.OptInt(eventData, "id");
        dailyEventId = Util.OptInt(eventData, "daily_event_id");
        name = LocalizationManager.instance.GetDailyRewardsTitleById(dailyEventId);
        // The fallback runs only when the lookup returns exactly an empty string; a null result is
        // kept as the name.
        if(name == string.Empty){
            name = Util.OptString(eventData, "name");
        }
        
        description = LocalizationManager.instance.GetDailyRewardsDescriptionById(dailyEventId);
        if(description == string.Empty){
            description = Util.OptString(eventData, "description");
        }
        claimedDateSeconds = Util.OptInt(eventData, "claimed_date_seconds");

        IDictionary rewardsArray = (IDictionary) eventData["event_rewards"];
        DailyRewardData loopReward = null;
        IDictionary reward = null;

        // The value of each entry is itself a reward dictionary, and its key becomes the day
        // label, in the dictionary's own enumeration order.
        foreach(DictionaryEntry rew in rewardsArray)
		{
			reward = (IDictionary)rew.Value;
			loopReward = new DailyRewardData(reward);
			loopReward.day = rew.Key.ToString();
            rewardsList.Add(loopReward);
		}



        // For dailyEventId 7 this gives DAILY_EVENT_URL + "7.png", and the tab icon gives
        // DAILY_EVENT_URL + "tab_icon_7.png".
        url = UtilConstants.DAILY_EVENT_URL + dailyEventId + ".png";
        path = UtilConstants.DAILY_EVENT_PATH;
        eventTabUrl = UtilConstants.DAILY_EVENT_URL + TAB_ICON + dailyEventId + ".png";
    }        
}
