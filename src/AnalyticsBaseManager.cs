/*
 * Builds arrays of analytics parameters for game events and returns them to the caller; apart from
 * the currency accruals that CreateRewardsParams reports to DevToDev, nothing in this class sends
 * anything. On Awake, Init fills a map from each event name to a category string. Most Log methods
 * then pack their event fields into a local array and pass it, with one numeric event value, to
 * InitBaseParamsAndMerge. That method puts a shared block of player state from DataManager in
 * front of the local fields and looks up the event's category in the map. Every method catches its
 * own exceptions and logs only the stack trace, so a failure produces a null or empty array rather
 * than an exception.
 */
using Firebase.Analytics;
using Stores.Receipts;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using data;

public class AnalyticsBaseManager : MonoBehaviour
{
    /// <summary>
    /// Cached player record. InitBaseParamsAndMerge and SetUserProperties reassign it on each call.
    /// LogSpeedUpEvent reads it without refreshing it, so it sees whatever one of those two methods
    /// stored last.
    /// </summary>
    protected data.UserData userData;

    /// <summary>
    /// Event name constants. Each one is both the key looked up in categorys and the name handed to
    /// InitBaseParamsAndMerge. A name passed to that method must have an entry added in Init;
    /// otherwise the category lookup throws and the merge returns an empty array.
    /// </summary>
    public static readonly string EVENT_TUTORIAL_STEPS = "tutorial_steps";
    public static readonly string EVENT_LEVEL_UP = "level_up";
    public static readonly string EVENT_PACK_BUY = "pack_buy";
    public static readonly string EVENT_CREATURE_BREED = "creature_breed";
    public static readonly string EVENT_CREATURE_BREED_END = "creature_breed_end";
    public static readonly string EVENT_CREATURE_SELL = "creature_sell";
    public static readonly string EVENT_CREATURE_MOVE = "creature_move";
    public static readonly string EVENT_CREATURE_LEVEL_UP = "creature_level_up";
    public static readonly string EVENT_CREATURE_COIN_COLLECT = "creature_coin_collect";
    public static readonly string EVENT_CREATURE_NURTURE_END = "creature_nurture_end";
    public static readonly string EVENT_CREATURE_NURTURE_START = "creature_nurture_start";

    public static readonly string EVENT_FROM_ROOM_COIN_COLLECT = "room_coin_collect";

    public static readonly string EVENT_ITEM_MOVE = "item_move";
    public static readonly string EVENT_ITEM_BUY = "item_buy";
    public static readonly string EVENT_ITEM_SELL = "item_sell";
    public static readonly string EVENT_CARD_SELL = "card_sell";
    public static readonly string EVENT_CARD_BUY = "card_buy";
    public static readonly string EVENT_THEME_BUY = "theme_buy";

    public static readonly string EVENT_ITEM_UPGRADE_START = "item_upgrade_start";
    public static readonly string EVENT_ITEM_UPGRADE_END = "item_upgrade_end";

    public static readonly string EVENT_BREED_SPEED_UP = "breed_speed_up";
    public static readonly string EVENT_NURSERY_SPEED_UP = "nursery_speed_up";
    public static readonly string EVENT_BREED_COOL_DOWN_SPEED_UP = "breed_cool_down_speed_up";
    public static readonly string EVENT_FOOD_UPGRADE_SPEED_UP = "food_upgrade_speed_up";
    public static readonly string EVENT_STORY_QUEST_SPEED_UP = "story_quest_speed_up";
    public static readonly string EVENT_DAILY_QUEST_REMAINING_SPEED_UP = "daily_quest_remaining_speed_up";

    public static readonly string EVENT_VIDEO_AD_COMPLETE = "video_ad_complete";
    public static readonly string EVENT_CROSS_PROMOTION_VIEW = "cross_promotion_view";
    public static readonly string EVENT_PROMOTION_INSTALL = "cross_promotion_install";

    public static readonly string EVENT_BUY_NEW_ROOM = "buy_new_room";
    public static readonly string EVENT_RATE_BUTTON_CLICK = "rate_button_click";
    public static readonly string EVENT_GOOGLE_SIGNUP = "google_signup";
    public static readonly string EVENT_FB_SIGNUP = "fb_signup";

    public static readonly string EVENT_PAYMENT = "payment";

    public static readonly string EVENT_ADD_FRIEND = "add_friend";
    public static readonly string EVENT_REMOVE_FRIEND = "remove_friend";
    public static readonly string EVENT_INVITE_FRIEND = "invite_friend";
    public static readonly string EVENT_SEND_GIFT = "send_gift";
    public static readonly string EVENT_CLAIM_GIFT = "claim_gift";
    public static readonly string EVENT_THROW_GIFT = "throw_gift";
    public static readonly string EVENT_HELP_FRIEND = "help_friend";

    public static readonly string EVENT_COMPLETE_GOAL = "complete_goal";
    public static readonly string EVENT_STORY_QUEST_COMPLETE = "story_quest_complete";
    public static readonly string EVENT_DAILY_QUEST_COMPLETE = "daily_quest_complete";

    public static readonly string EVENT_STORY_QUEST_START = "story_quest_start";
    public static readonly string EVENT_DAILY_QUEST_START = "daily_quest_start";

    public static readonly string EVENT_UPGRADE_ROOM = "upgrade_room";

    public static readonly string EVENT_OVEN_UPGRADE = "oven_upgrade";
    public static readonly string EVENT_OVEN_ORDER = "oven_order";

    public static readonly string EVENT_DIALOG = "event_dialog";

    public static readonly string EVENT_SCENE_NAME = "scene_name";

    public static readonly string EVENT_CLOSE_UP_START = "close_up_start";
    public static readonly string EVENT_CLOSE_UP_END = "close_up_end";
    public static readonly string EVENT_CLOSE_UP_PLAYMODE = "close_up_playmode";
    public static readonly string EVENT_HAPPY_DOG = "happy_dog";

    public static readonly string EVENT_BUY_SPECIAL_OFFER = "buy_special_offer";
    public static readonly string EVENT_SPECIAL_OFFER_PURCHASED = "special_offer_purchased";

    public static readonly string EVENT_CREATURE_UNLOCKED = "creature_unclocked";
    public static readonly string EVENT_RESPIN = "respin";

    public static readonly string EVENT_OPEN_ALMANAC = "open_almanac";
    public static readonly string EVENT_OPEN_INFO_DIALOG_FROM_ALMANAC = "info_dialog_from_almanac";
    public static readonly string EVENT_OPEN_SHOP_FROM_ALMANAC = "open_shop_from_almanac";
    public static readonly string EVENT_GO_TO_DOG_FROM_ALMANAC = "go_to_dog_from_almanac";

    public static readonly string EVENT_PICK_DOG = "pick_dog";

    public static readonly string EVENT_TUTORIAL_FINISHED = "tutorial_finished";

    public static readonly string EVENT_PROGRESSION = "progression";
    public static readonly string EVENT_SPECIAL_OFFER_POP_UP = "special_offer_pop_up";

    public static readonly string EVENT_DOUBLE_FOOD_AFTER_AD = "double_food_after_ad";
    public static readonly string EVENT_SHARE_FOR_FRIENDS = "share_for_friends";
    public static readonly string EVENT_COMPLETE_SHARE_FRIENDS = "complete_share_for_friends";
    public static readonly string EVENT_CLAIM_FOOD = "claim_food";

    /// <summary>
    /// Maps an event name to the "category" base parameter. Init fills it, and
    /// InitBaseParamsAndMerge indexes it directly, so a missing key is an error rather than a
    /// default.
    /// </summary>
    protected Dictionary<string, string> categorys = new Dictionary<string, string>();


    #region Unity Methods

    /// <summary>
    /// Runs Init here so the category map is filled before any Log call that arrives after this
    /// component has woken up. A subclass that overrides Init changes what is in the map.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion


    #region Public Methods


    /// <summary>
    /// Orders parameters by ascending priority value. For example, if two parameters carry
    /// priorities 1 and 2, the one with 1 sorts first. Equal priorities compare as 0, so their
    /// relative order depends on the sort algorithm the caller uses.
    /// </summary>
    public class EventParametrsComparator : IComparer<data.AnalyticsParameterData>
    {
        public int Compare(data.AnalyticsParameterData object1, data.AnalyticsParameterData object2)
        {
            // Compares the numeric priority field only; the parameter name and value play no part
            // in the ordering.
            if (object1.priority < object2.priority)
                return -1;
            if (object1.priority > object2.priority)
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Shared comparator instance, available to subclasses for sorting merged parameter arrays. It
    /// holds no state, so one instance serves every call.
    /// </summary>
    protected EventParametrsComparator eventParametrsComparator = new EventParametrsComparator();

    /// <summary>
    /// Сразу все ПАРАМЕТРЫ 
    /// Мержит мапу текущего события и базовых парамеров всех событий.
    /// </summary>
    public virtual data.AnalyticsParameterData[] InitBaseParamsAndMerge(string eventName, float paramValue, data.AnalyticsParameterData[] secondParrams = null)
    {
        // Everything below, including the dictionary lookup and the DataManager calls, sits inside
        // this try. A failure anywhere falls through to the empty array returned at the end, never
        // to a null.
        try
        {
            // Refreshes the cached player record on every merge, so base parameters always reflect
            // the balances at the time of the call.
            userData = DataManager.GetInstanse().userData;

            // The full base block is built only when both the player data and the game scene
            // exist. Without them, only the caller's own parameters are returned, or an empty
            // array.
            if (userData != null && GameScene.instance != null)
            {
                // Defaults used while the goal manager is not initialized: a count of 0 and the
                // marker string "not_initialized", so both goal parameters are still present.
                int goalsCount = 0;
                string activeGoals = "not_initialized";

                if (manager.GoalManager.isInitialized)
                {
                    goalsCount = manager.GoalManager.getInstance().GetCurrentGoalsCount();
                    activeGoals = manager.GoalManager.getInstance().GetCurrentGoalsAsString();
                }


                // Thirteen base entries in a fixed order. The "category" entry comes from
                // categorys[eventName] and throws KeyNotFoundException for an unmapped name, which
                // the catch turns into an empty result. The feather balance is reported under
                // "diamond_balance". paramValue is stored under Firebase's standard value key, and
                // GetUserCurCage is called once for the cage id and again for the index.
                var baseParrams = new data.AnalyticsParameterData[]
                {
                    new data.AnalyticsParameterData("user_id", userData.id, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData(FirebaseAnalytics.ParameterLevel, userData.level, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData(FirebaseAnalytics.ParameterValue, paramValue, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("diamond_balance", userData.feather, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("bone_balance", userData.bone, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("money_balance", userData.coin, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("food_balance", userData.food, data.AnalyticsParameterData.SECOND_PRIORITY),
                    new data.AnalyticsParameterData("exp_value", (float)userData.experience, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("category", categorys[eventName],  data.AnalyticsParameterData.SECOND_PRIORITY),
                    new data.AnalyticsParameterData("current_goal_count", goalsCount, data.AnalyticsParameterData.THIRD_PRIORITY),
                    new data.AnalyticsParameterData("goals", activeGoals, data.AnalyticsParameterData.SECOND_PRIORITY),
                    new data.AnalyticsParameterData("current_cage_id",DataManager.GetInstanse().GetUserCurCage().cageId, data.AnalyticsParameterData.THIRD_PRIORITY),
                    new data.AnalyticsParameterData("current_cage_index",DataManager.GetInstanse().GetUserCurCage().index, data.AnalyticsParameterData.THIRD_PRIORITY)
                };

                // A null or zero-length secondParrams skips the copy and returns only the base
                // block.
                if (secondParrams != null && secondParrams.Length > 0)
                {
                    // The combined array holds the base entries first and the caller's after them.
                    // For example, 13 base entries plus 4 local ones give a 17-slot array with the
                    // local entries at indices 13 to 16.
                    var allParams = new data.AnalyticsParameterData[baseParrams.Length + secondParrams.Length];

                    Array.Copy(baseParrams, allParams, baseParrams.Length);

                    // Copies the caller's entries starting at the offset equal to the base length,
                    // so none of the base entries are overwritten.
                    Array.Copy(secondParrams, 0, allParams, baseParrams.Length, secondParrams.Length);

                    return allParams;
                }

                return baseParrams;
            }
            else if (secondParrams != null)
            {
                // When player data or the scene is missing, the caller's array is returned as the
                // same instance, with no base fields and no category check.
                return secondParrams;
            }

            // Reached when player data or the scene is missing and no caller parameters were
            // given.
            return new data.AnalyticsParameterData[] { };
        }
        catch (Exception e)
        {
            // Only the stack trace is logged, not the exception message.
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        // The catch path always yields an empty, non-null array, unlike the Log methods, which
        // return null when they fail before reaching this call.
        return new data.AnalyticsParameterData[] { };
    }


    /// <summary>
    /// Refreshes the cached player record without building any parameters. Because it is virtual,
    /// subclasses can extend it, for example to push user-level properties.
    /// </summary>
    public virtual void SetUserProperties()
    {
        try
        {
            userData = DataManager.GetInstanse().userData;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

    }



    #endregion

    #region Private Methods

    /// <summary>
    /// Fills the category map with one Add per event name. Several names share a category; for
    /// example, the six speed-up events all map to "speed_up".
    /// </summary>
    protected virtual void Init()
    {
        // Clearing first lets Init run more than once. Dictionary.Add throws ArgumentException on
        // a key that is already present, so a second call without the clear would fail on the
        // first Add.
        categorys.Clear();

        categorys.Add(EVENT_TUTORIAL_STEPS, "tutorial");
        categorys.Add(EVENT_TUTORIAL_FINISHED, "tutorial");

        categorys.Add(EVENT_LEVEL_UP, "level_up");

        categorys.Add(EVENT_PACK_BUY, "purchases_diamond");

        categorys.Add(EVENT_CREATURE_BREED_END, "creatures");
        categorys.Add(EVENT_CREATURE_BREED, "creatures");
        categorys.Add(EVENT_CREATURE_SELL, "creatures");
        categorys.Add(EVENT_CREATURE_MOVE, "creatures");
        categorys.Add(EVENT_CREATURE_NURTURE_END, "creatures");
        categorys.Add(EVENT_CREATURE_NURTURE_START, "creatures");
        categorys.Add(EVENT_CREATURE_LEVEL_UP, "creatures");
        categorys.Add(EVENT_CREATURE_COIN_COLLECT, "creatures");
        categorys.Add(EVENT_CREATURE_UNLOCKED, "creatures");
        categorys.Add(EVENT_PICK_DOG, "creatures");

        categorys.Add(EVENT_ITEM_MOVE, "");
        categorys.Add(EVENT_ITEM_BUY, "item_balance");
        categorys.Add(EVENT_ITEM_SELL, "item_balance");

        categorys.Add(EVENT_CARD_SELL, "card_balance");
        categorys.Add(EVENT_CARD_BUY, "card_balance");

        categorys.Add(EVENT_THEME_BUY, "item_balance");

        categorys.Add(EVENT_ITEM_UPGRADE_START, "");
        categorys.Add(EVENT_ITEM_UPGRADE_END, "");

        categorys.Add(EVENT_BREED_SPEED_UP, "speed_up");
        categorys.Add(EVENT_NURSERY_SPEED_UP, "speed_up");
        categorys.Add(EVENT_BREED_COOL_DOWN_SPEED_UP, "speed_up");
        categorys.Add(EVENT_FOOD_UPGRADE_SPEED_UP, "speed_up");
        categorys.Add(EVENT_STORY_QUEST_SPEED_UP, "speed_up");
        categorys.Add(EVENT_DAILY_QUEST_REMAINING_SPEED_UP, "speed_up");

        categorys.Add(EVENT_VIDEO_AD_COMPLETE, "ads");
        categorys.Add(EVENT_CROSS_PROMOTION_VIEW, "ads");
        categorys.Add(EVENT_PROMOTION_INSTALL, "ads");

        categorys.Add(EVENT_BUY_NEW_ROOM, "room");
        categorys.Add(EVENT_RATE_BUTTON_CLICK, "rate");
        categorys.Add(EVENT_GOOGLE_SIGNUP, "signup");
        categorys.Add(EVENT_FB_SIGNUP, "signup");

        categorys.Add(EVENT_PAYMENT, "purchases_money");

        categorys.Add(EVENT_BUY_SPECIAL_OFFER, "purchases_money");
        categorys.Add(EVENT_SPECIAL_OFFER_PURCHASED, "purchases_money");

        categorys.Add(EVENT_ADD_FRIEND, "friends");
        categorys.Add(EVENT_REMOVE_FRIEND, "friends");
        categorys.Add(EVENT_INVITE_FRIEND, "friends");
        categorys.Add(EVENT_SHARE_FOR_FRIENDS, "friends");
        categorys.Add(EVENT_COMPLETE_SHARE_FRIENDS, "friends");

        categorys.Add(EVENT_SEND_GIFT, "gifts");
        categorys.Add(EVENT_CLAIM_GIFT, "gifts");
        categorys.Add(EVENT_THROW_GIFT, "gifts");
        categorys.Add(EVENT_HELP_FRIEND, "gifts");

        categorys.Add(EVENT_COMPLETE_GOAL, "goals");

        categorys.Add(EVENT_STORY_QUEST_COMPLETE, "quests");
        categorys.Add(EVENT_DAILY_QUEST_COMPLETE, "quests");

        categorys.Add(EVENT_STORY_QUEST_START, "quests");
        categorys.Add(EVENT_DAILY_QUEST_START, "quests");

        categorys.Add(EVENT_UPGRADE_ROOM, "room");
        categorys.Add(EVENT_FROM_ROOM_COIN_COLLECT, "room");

        categorys.Add(EVENT_OVEN_UPGRADE, "oven");
        categorys.Add(EVENT_OVEN_ORDER, "oven");
        categorys.Add(EVENT_DOUBLE_FOOD_AFTER_AD, "oven");

        categorys.Add(EVENT_DIALOG, "dialog");

        categorys.Add(EVENT_SCENE_NAME, "scene");

        categorys.Add(EVENT_CLOSE_UP_START, "close_up");
        categorys.Add(EVENT_CLOSE_UP_END, "close_up");
        categorys.Add(EVENT_CLOSE_UP_PLAYMODE, "close_up");
        categorys.Add(EVENT_HAPPY_DOG, "close_up");

        categorys.Add(EVENT_RESPIN, "carousel");

        categorys.Add(EVENT_OPEN_ALMANAC, "almanac");
        categorys.Add(EVENT_OPEN_INFO_DIALOG_FROM_ALMANAC, "almanac");
        categorys.Add(EVENT_OPEN_SHOP_FROM_ALMANAC, "almanac");
        categorys.Add(EVENT_GO_TO_DOG_FROM_ALMANAC, "almanac");

        categorys.Add(EVENT_PROGRESSION, "progression");
        categorys.Add(EVENT_SPECIAL_OFFER_POP_UP, "dialog");

        categorys.Add(EVENT_CLAIM_FOOD, "food");
    }

    #endregion

    #region Analytic Log Methods

    /// <summary>
    /// Turns a reward list into three parameters per reward and reports each reward's count to
    /// DevToDev as a currency accrual. The returned array is always non-null, and it is empty when
    /// the list is empty or null.
    /// </summary>
    protected virtual data.AnalyticsParameterData[] CreateRewardsParams(List<RewardData> rewardList)
    {
        var rewardParams = new List<data.AnalyticsParameterData>();

        try
        {
            // A null list throws on Count; the catch then returns the empty array.
            for (int i = 0; i < rewardList.Count; ++i)
            {
                // Parameter names embed the reward type, so rewards of different types get
                // distinct keys. For example, type "coin" yields "reward_type_coin",
                // "reward_coin_id" and "reward_coin_count". Two rewards of the same type produce
                // repeated names.
                rewardParams.Add(new data.AnalyticsParameterData("reward_type_" + rewardList[i].type, rewardList[i].type, data.AnalyticsParameterData.FIRST_PRIORITY));
                rewardParams.Add(new data.AnalyticsParameterData("reward_" + rewardList[i].type + "_id", rewardList[i].valueObject.id, data.AnalyticsParameterData.FIRST_PRIORITY));
                rewardParams.Add(new data.AnalyticsParameterData("reward_" + rewardList[i].type + "_count", rewardList[i].valueObject.count, data.AnalyticsParameterData.FIRST_PRIORITY));

                // A side effect inside a method that otherwise only builds parameters: every call,
                // including one made for a gift or goal event, records the accrual with DevToDev
                // immediately.
                DevToDev.Analytics.CurrencyAccrual(rewardList[i].valueObject.count, rewardList[i].type);

            }
        }
        catch (Exception e)
        {
            // If one reward throws, for example because its valueObject is null, the entries
            // already added for earlier rewards are kept and returned.
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }


        return rewardParams.ToArray();
    }

    /// <summary>
    /// Builds only the base parameters for the special offer purchase event, with a value of 0. It
    /// adds no offer-specific fields.
    /// </summary>
    protected virtual data.AnalyticsParameterData[] LogSpecialOfferBuy()
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            eventParrams = InitBaseParamsAndMerge(EVENT_BUY_SPECIAL_OFFER, 0.0f);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }


    /// <summary>
    /// Does nothing in this class and has no return value; an override supplies the behavior.
    /// </summary>
    public virtual void LogEventProgressionStart(data.QuestData questData, int index)
    {
    }

    /// <summary>
    /// Likewise empty here; an override supplies the behavior.
    /// </summary>
    public virtual void LogEventProgressionEnd(data.QuestData questData, bool success, int currentIndex)
    {
    }

    /// <summary>
    /// Parameters for an oven order. The contract id doubles as the numeric event value, and the
    /// update price is sent at the second priority level.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventFoodOrder(UserFoodContractData userFoodContractData, int updatePrice)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var eventParrams2 = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("contract_id", userFoodContractData.contractId, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("produced_food", userFoodContractData.producedFood, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("food_produce_remaining_time", userFoodContractData.foodProduceRemainingTime, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("update_price", updatePrice, data.AnalyticsParameterData.SECOND_PRIORITY)
            };

            // Stored in the "oven" category.
            eventParrams = InitBaseParamsAndMerge(EVENT_OVEN_ORDER, userFoodContractData.contractId, eventParrams2);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Parameters for an oven upgrade. Entries built without a priority argument take the
    /// constructor's default. The oven level is used as the event value.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventUpgradeOven(FoodContractData foodContractData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var upgradeOven = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("id", foodContractData.id),
                new data.AnalyticsParameterData("upgrade_price", foodContractData.upgradeCost, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("upgrade_currency", foodContractData.upgradeCurrency),
                new data.AnalyticsParameterData("oven_level", foodContractData.level, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("upgrade_time", foodContractData.upgradeTime, data.AnalyticsParameterData.FIRST_PRIORITY)
            };
            // Stored in the "oven" category.
            eventParrams = InitBaseParamsAndMerge(EVENT_OVEN_UPGRADE, foodContractData.level, upgradeOven);

        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Parameters for claiming produced food. The (int) cast drops any fractional part of
    /// producedFood, in both the "food" parameter and the event value.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventClaimOven(UserFoodContractData foodContractData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var claimOven = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("id", foodContractData.id),
                new data.AnalyticsParameterData("food", (int)foodContractData.producedFood, data.AnalyticsParameterData.FIRST_PRIORITY)
            };
            // EVENT_CLAIM_FOOD maps to the "food" category.
            eventParrams = InitBaseParamsAndMerge(EVENT_CLAIM_FOOD, (int)foodContractData.producedFood, claimOven);

        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Parameters for a dialog action. Each call also carries the fixed DIALOG_PARAMETER_EXTENSION
    /// value from AnalyticsManager as its "extension" field.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventForDialog(string dialogName, string actionName)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var secondParrams = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("dialog_name", dialogName),
                new data.AnalyticsParameterData("action_name", actionName),
                new data.AnalyticsParameterData("extension", AnalyticsManager.DIALOG_PARAMETER_EXTENSION)
            };

            // The value is always 0 for dialog events; the dialog and action names carry the
            // information.
            eventParrams = InitBaseParamsAndMerge(EVENT_DIALOG, 0f, secondParrams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Срабатывает при улучшении клетки
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventUpgradeRoom(int roomIndex, int upgradePrice, int newLevel, string priceType)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // The caller's priceType string becomes the parameter name for the price, so the
            // currency shows up as the key. The previous level is derived, not passed in: a
            // newLevel of 3 yields a room_old_level of 2.
            var secondParrams = new data.AnalyticsParameterData[]
            {
                 new data.AnalyticsParameterData("room_index", roomIndex, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData(priceType, upgradePrice, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("room_current_level", newLevel, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("room_old_level", newLevel - 1)
            };

            // The room index is used as the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_UPGRADE_ROOM, roomIndex, secondParrams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }


    /// <summary>
    /// Сбор данных по событию оплаты
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventPayment(string eventName, string transactionID, float moneySpent, string sku, string isoCurrencyCode, string market)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Four payment fields, with the amount both stored as money_spent and used as the
            // event value below.
            var secondParrams = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("iso_currency_code", isoCurrencyCode, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("sku", sku, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("market", market),
                new data.AnalyticsParameterData("money_spent", moneySpent, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The caller picks the event name, so it must be one of the mapped names, such as
            // EVENT_PAYMENT or EVENT_SPECIAL_OFFER_PURCHASED; an unmapped name makes the merge
            // return an empty array.
            eventParrams = InitBaseParamsAndMerge(eventName, moneySpent, secondParrams);

            return eventParrams;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Открытие пака
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventPackBuy(ChestData chestData, List<RewardData> rewardList)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Chest fields, placed after the reward entries in the combined local array.
            var localEventParams = new data.AnalyticsParameterData[] {
                new data.AnalyticsParameterData("price_currency", chestData.priceCurrency),
                new data.AnalyticsParameterData("chest_type", chestData.type)};

            // Also reports each reward to DevToDev as a side effect.
            data.AnalyticsParameterData[] rewardParams = CreateRewardsParams(rewardList);

            // For example, two rewards give 6 reward entries plus 2 chest entries, so 8 local
            // slots, and 21 after the 13 base entries are added.
            data.AnalyticsParameterData[] allParams = new data.AnalyticsParameterData[rewardParams.Length + localEventParams.Length];

            Array.Copy(rewardParams, allParams, rewardParams.Length);
            Array.Copy(localEventParams, 0, allParams, rewardParams.Length, localEventParams.Length);

            // The chest price is the event value, converted to the float parameter.
            eventParrams = InitBaseParamsAndMerge(EVENT_PACK_BUY, chestData.price, allParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Срабатывает при покупке дополнительной клетки в локации
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventBuyNewRoom(int roomNumber, int coinSpent)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            string eventName = EVENT_BUY_NEW_ROOM + "_" + roomNumber;

            // Only base parameters are sent. The coins spent become the event value, and the room
            // number does not appear in the result.
            eventParrams = InitBaseParamsAndMerge(EVENT_BUY_NEW_ROOM, coinSpent);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Срабатывает при добавлении или удалении человека в друзьями
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventAboutFriend(string eventName, string userId, int friendCount)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Friend count and friend id for an add, remove or invite event.
            var secondParrams = new data.AnalyticsParameterData[]
            {
                 new data.AnalyticsParameterData("friend_count", friendCount, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("friend_id", userId, data.AnalyticsParameterData.FIRST_PRIORITY)
            };


            // The caller's event name must be one of the mapped friend events, or another mapped
            // name; the friend count is the event value.
            eventParrams = InitBaseParamsAndMerge(eventName, friendCount, secondParrams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Срабатывает при взаимодейтсвии с подарком
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogGiftEvent(string eventName, data.GiftData giftData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // The gift id, placed after the reward entries.
            var localEventParams = new data.AnalyticsParameterData[] {
                new data.AnalyticsParameterData("gift_id", giftData.Id, data.AnalyticsParameterData.FIRST_PRIORITY)};

            // A null rewardList yields an empty reward array here. It then throws on the Count
            // below, which leaves the method's result null.
            data.AnalyticsParameterData[] rewardParams = CreateRewardsParams(giftData.rewardList);

            data.AnalyticsParameterData[] allParams = new data.AnalyticsParameterData[rewardParams.Length + localEventParams.Length];

            Array.Copy(rewardParams, allParams, rewardParams.Length);
            Array.Copy(localEventParams, 0, allParams, rewardParams.Length, localEventParams.Length);

            // The number of rewards in the gift is the event value; the caller's event name should
            // be one of the gift events registered in Init.
            eventParrams = InitBaseParamsAndMerge(eventName, giftData.rewardList.Count, allParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }


    /// <summary>
    /// Состёт по завершению ежедневного целя
    /// слать данные при получении награды за выполнение целей или открытыии сундука
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogGoalEvent(data.GoalData goalData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Goal id and title, appended after the reward entries.
            var localEventParams = new data.AnalyticsParameterData[] {
                new data.AnalyticsParameterData("goal_id", goalData.Id, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("goal_name", goalData.Title)};

            data.AnalyticsParameterData[] rewardParams = CreateRewardsParams(goalData.GoalReward);

            data.AnalyticsParameterData[] allParams = new data.AnalyticsParameterData[rewardParams.Length + localEventParams.Length];

            Array.Copy(rewardParams, allParams, rewardParams.Length);
            Array.Copy(localEventParams, 0, allParams, rewardParams.Length, localEventParams.Length);

            string eventName = EVENT_COMPLETE_GOAL + "_" + goalData.Id;

            // Logged under the single EVENT_COMPLETE_GOAL name, with the number of goal rewards as
            // its value.
            eventParrams = InitBaseParamsAndMerge(EVENT_COMPLETE_GOAL, goalData.GoalReward.Count, allParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Завершение дейлики
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogDailyQuestCompleteEvent(data.QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Quest fields; the reward status and success percentage carry the first priority.
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("quest_name", questData.Title),
                 new data.AnalyticsParameterData("number", currentIndex),
                 new data.AnalyticsParameterData("status", rewardStatus, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("success_procent", successProcent, data.AnalyticsParameterData.FIRST_PRIORITY)};

            // Reports the rewards to DevToDev here, before the merge.
            data.AnalyticsParameterData[] rewardParams = CreateRewardsParams(rewardList);

            data.AnalyticsParameterData[] allParams = new data.AnalyticsParameterData[rewardParams.Length + localEventParams.Length];

            Array.Copy(rewardParams, allParams, rewardParams.Length);
            Array.Copy(localEventParams, 0, allParams, rewardParams.Length, localEventParams.Length);

            // The number of rewards is the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_DAILY_QUEST_COMPLETE, rewardList.Count, allParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Старт дейлики
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogDailyQuestStartEvent(data.QuestData questData, int currentIndex, int successProcent)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Unlike completion, quest start has no reward entries; the index is sent both as
            // "number" and as the event value.
            var localEventParams = new data.AnalyticsParameterData[] {
                new data.AnalyticsParameterData("quest_name", questData.Title),
                new data.AnalyticsParameterData("number", currentIndex, data.AnalyticsParameterData.FIRST_PRIORITY),
                new data.AnalyticsParameterData("success_procent", successProcent, data.AnalyticsParameterData.FIRST_PRIORITY)};

            string eventName = EVENT_DAILY_QUEST_START + "_" + currentIndex;


            // Logged under EVENT_DAILY_QUEST_START in the "quests" category.
            eventParrams = InitBaseParamsAndMerge(EVENT_DAILY_QUEST_START, currentIndex, localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Завершение квеста
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogStoryQuestCompleteEvent(data.QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Story quest fields; unlike the daily version, this adds the quest id and chapter.
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("story_quest_id", questData.Id, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("quest_name", questData.Title),
                 new data.AnalyticsParameterData("chapter", questData.chapterId),
                 new data.AnalyticsParameterData("number", currentIndex),
                 new data.AnalyticsParameterData("status", rewardStatus, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("success_procent", successProcent, data.AnalyticsParameterData.FIRST_PRIORITY)};

            data.AnalyticsParameterData[] rewardParams = CreateRewardsParams(rewardList);

            data.AnalyticsParameterData[] allParams = new data.AnalyticsParameterData[rewardParams.Length + localEventParams.Length];

            Array.Copy(rewardParams, allParams, rewardParams.Length);
            Array.Copy(localEventParams, 0, allParams, rewardParams.Length, localEventParams.Length);

            string eventName = EVENT_STORY_QUEST_COMPLETE + "_" + questData.chapterId + "_" + currentIndex;

            // As with daily quests, the reward count is the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_STORY_QUEST_COMPLETE, rewardList.Count, allParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Старт квеста
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogStoryQuestStartEvent(data.QuestData questData, int currentIndex, int successProcent)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Same fields as story completion, minus the status; the success percentage uses the
            // default priority here.
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("story_quest_id", questData.Id, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("quest_name", questData.Title),
                 new data.AnalyticsParameterData("chapter", questData.chapterId),
                 new data.AnalyticsParameterData("number", currentIndex),
                 new data.AnalyticsParameterData("success_procent", successProcent)};

            string eventName = EVENT_STORY_QUEST_START + "_" + questData.chapterId + "_" + currentIndex;

            // The chapter id is used as the event value, so it must be a numeric type for this
            // call to convert to float.
            eventParrams = InitBaseParamsAndMerge(EVENT_STORY_QUEST_START, questData.chapterId, localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Повышение уровня - обновление данных аккаунта
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogUserLevelUp()
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Only the base block, whose level field reflects the player's level at the time of
            // the call.
            eventParrams = InitBaseParamsAndMerge(EVENT_LEVEL_UP, 0f);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Покупка темы
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogThemeBuyEvent(data.ShopItemData shopItemData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            string priceCurrencyName = "";
            int price = 0;

            // A zero feather price means the theme is priced in coins. For example,
            // BuyPriceFeather 0 and Price 500 give "price_coin" = 500, while BuyPriceFeather 20
            // gives "price_diamond" = 20.
            if (shopItemData.BuyPriceFeather == 0)
            {
                priceCurrencyName = "price_coin";
                price = shopItemData.Price;
            }
            else
            {
                priceCurrencyName = "price_diamond";
                price = shopItemData.BuyPriceFeather;
            }


            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("item_id", shopItemData.ItemId, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData(priceCurrencyName, price, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("item_name", shopItemData.Name)};

            // The chosen price is also the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_THEME_BUY, price, localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: покупка ресурса
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogItemBuyEvent(data.ItemData itemData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            string priceCurrencyName = "";
            int price = 0;

            // A nonzero feather price wins; otherwise the coin price is used. For example,
            // buyPriceFeather 0 and price 300 give 300.
            if (itemData.buyPriceFeather == 0)
            {
                priceCurrencyName = "price_coin";
                price = itemData.price;
            }
            else
            {
                priceCurrencyName = "price_diamond";
                price = itemData.buyPriceFeather;
            }


            // The chosen price is stored under "currencyType" and reused as the event value below.
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("item_id", itemData.itemId, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("currencyType", price, data.AnalyticsParameterData.FIRST_PRIORITY)};


            eventParrams = InitBaseParamsAndMerge(EVENT_ITEM_BUY, price, localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: продажа ресурса
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogItemSellEvent(data.ItemData itemData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            string priceCurrencyName = "";
            int price = 0;

            // The same choice for selling: a nonzero sellPriceFeather takes precedence over
            // sellPriceCoins.
            if (itemData.sellPriceFeather == 0)
            {
                priceCurrencyName = "sell_price_coin";
                price = itemData.sellPriceCoins;
            }
            else
            {
                priceCurrencyName = "sell_price_diamond";
                price = itemData.sellPriceFeather;
            }


            // Adds the player's own item id alongside the catalogue item id.
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("item_id", itemData.itemId, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("user_item_id", itemData.userItemId),
                 new data.AnalyticsParameterData("currencyType", price, data.AnalyticsParameterData.FIRST_PRIORITY)};


            eventParrams = InitBaseParamsAndMerge(EVENT_ITEM_SELL, price, localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: перемещение ресурса
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogItemMoveEvent(string itemId, string itemName, int moveFrom, int moveTo)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var localEventParams = new data.AnalyticsParameterData[] {
                 new data.AnalyticsParameterData("item_id", itemId, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("item_name", itemName),
                 new data.AnalyticsParameterData("move_from", moveFrom, data.AnalyticsParameterData.FIRST_PRIORITY),
                 new data.AnalyticsParameterData("move_to", moveTo, data.AnalyticsParameterData.FIRST_PRIORITY)};


            // The item id string is parsed as the event value. A non-numeric id throws
            // FormatException, which leaves the result null.
            eventParrams = InitBaseParamsAndMerge(EVENT_ITEM_MOVE, int.Parse(itemId), localEventParams);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogTutorialStep(int step, TutorialStep tutorialStep)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Picks the current sub-step by index; an out-of-range currentSubStepIndex throws and
            // the method returns null.
            var subStepData = tutorialStep.stepData.tutorialSubSteps[tutorialStep.currentSubStepIndex].subStepData;
            int subStepId = subStepData.id;
            // The three preference flags are sent as strings via bool.ToString, so they arrive as
            // "True" or "False".
            var parameters = new data.AnalyticsParameterData[] {
                new data.AnalyticsParameterData("step_id", tutorialStep.stepData.id),
                new data.AnalyticsParameterData("step_name", tutorialStep.stepData.name),
                new data.AnalyticsParameterData("step_type", tutorialStep.stepData.type),
                new data.AnalyticsParameterData("sub_step_id", subStepId),
                new data.AnalyticsParameterData("step_requirement", tutorialStep.stepData.requirement),
                new data.AnalyticsParameterData("sub_step_requirement", tutorialStep.stepData.tutorialSubSteps[tutorialStep.currentSubStepIndex].subStepData.requirement),
                new data.AnalyticsParameterData("reward_name", tutorialStep.stepData.rewardName),
                new data.AnalyticsParameterData("tutorial_first_quest_fail", manager.PreferenceManager.getInstance().IsTutorialFirstQuestFail().ToString()),
                new data.AnalyticsParameterData("tutorial_first_breed", manager.PreferenceManager.getInstance().IsTutorialFirstBreed().ToString()),
                new data.AnalyticsParameterData("is_tutorial_passed", manager.PreferenceManager.getInstance().IsTutorialPassed().ToString())
            };

            // The step number argument becomes the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_TUTORIAL_STEPS, step, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogTutorialFinished()
    {
        // Has no try of its own; it relies on InitBaseParamsAndMerge catching everything, so the
        // result is never null.
        var eventParrams = InitBaseParamsAndMerge(EVENT_TUTORIAL_FINISHED, 0);

        return eventParrams;
    }

    /// <summary>
    /// Parameters for a finished breed: both parents, the place, and the resulting card and child.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogCreaturesBreedEventEnd(data.BirdData dogData1, data.BirdData dogData2,
        string breedPlace, string dogId, data.CardData cardData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // The total breed time is the sum of both parents' periods, computed as a long. For
            // example, 3600 plus 7200 gives 10800.
            long totalBreedTime = dogData1.breedPeriod + dogData2.breedPeriod;
            var parameters = new data.AnalyticsParameterData[]
            {
                new data.AnalyticsParameterData("pair1_id", dogData1.birdId),
                    new data.AnalyticsParameterData("pair2_id", dogData2.birdId),
                    new data.AnalyticsParameterData("pair1_user_id", dogData1.userBirdId),
                    new data.AnalyticsParameterData("pair2_user_id", dogData2.userBirdId),
                    new data.AnalyticsParameterData("breed_time", totalBreedTime),
                    new data.AnalyticsParameterData("breed_place", breedPlace),
                    new data.AnalyticsParameterData("card_id", cardData.id),
                    new data.AnalyticsParameterData("child_name", cardData.cardName),
                    new data.AnalyticsParameterData("child_id", dogId)
            };

            // breedPlace must be a numeric string, since it is parsed as the event value;
            // otherwise FormatException leaves the result null.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_BREED_END, int.Parse(breedPlace), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventPickDog(data.CardData cardData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("card_id", cardData.id),
                    new data.AnalyticsParameterData("card_name", cardData.cardName)
            };

            // The card id is the event's value.
            eventParrams = InitBaseParamsAndMerge(EVENT_PICK_DOG, cardData.id, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Parameters for starting a breed. It matches the end event's parent fields and adds the child
    /// gene id instead of card data.
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogCreaturesBreedEvent(data.BirdData dogData1, data.BirdData dogData2, string breedPlace, string childGeneId)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            long totalBreedTime = dogData1.breedPeriod + dogData2.breedPeriod;
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("pair1_id", dogData1.birdId, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("pair2_id", dogData2.birdId, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("pair1_user_id", dogData1.userBirdId),
                    new data.AnalyticsParameterData("pair2_user_id", dogData2.userBirdId),
                    new data.AnalyticsParameterData("breed_time", totalBreedTime),
                    new data.AnalyticsParameterData("breed_place", breedPlace),
                    new data.AnalyticsParameterData("child_gene_id", childGeneId, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // Same numeric requirement on breedPlace as in the end event.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_BREED, int.Parse(breedPlace), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: попутени уровня питомца
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogCreatureLevelUpEvent(data.BirdData dogData, int food = 0)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("creature_id", dogData.birdId),
                    new data.AnalyticsParameterData("creature_user_id", dogData.userBirdId),
                    new data.AnalyticsParameterData("creature_level", dogData.level)
            };

            // The creature level is held as a string and parsed for the event value. The food
            // argument is not used in this method.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_LEVEL_UP, int.Parse(dogData.level), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: Перенос животного с комнаты в комнату
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogCreatureMoveEvent(data.BirdData dogData, int moveFrom, int moveTo)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("move_from", moveFrom),
                    new data.AnalyticsParameterData("move_to", moveTo),
                    new data.AnalyticsParameterData("creature_id", dogData.birdId),
                    new data.AnalyticsParameterData("creature_user_id", dogData.userBirdId)
            };

            // The creature's catalogue id is parsed as the event value, so it must be numeric.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_MOVE, int.Parse(dogData.birdId), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: Продажа животного
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogCreatureSellEvent(data.BirdData creatureData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // The reward fields come from the creature's sellReward; a null reward or valueObject
            // throws and leaves the result null.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("creature_id", creatureData.birdId, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("creature_user_id", creatureData.userBirdId),
                    new data.AnalyticsParameterData("creature_level", creatureData.level),
                    new data.AnalyticsParameterData("reward_type", creatureData.sellReward.type),
                    new data.AnalyticsParameterData("reward_count", creatureData.sellReward.valueObject.count)
            };

            // The level string is parsed as the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_SELL, int.Parse(creatureData.level), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: собрали монетки с комнаты
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogEventRoomCoinClaim(int roomIndex, int value)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("room_index", roomIndex, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("collected_amount", value, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The collected amount is both a parameter and the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_FROM_ROOM_COIN_COLLECT, value, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }


    public virtual data.AnalyticsParameterData[] LogEventCreatureCoinCollect(data.BirdData creatureData, int value)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("creature_id", creatureData.birdId),
                    new data.AnalyticsParameterData("creature_level", creatureData.level),
                    new data.AnalyticsParameterData("creature_user_id", creatureData.userBirdId)
            };

            // The collected amount is the event value; the creature fields identify the source.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_COIN_COLLECT, value, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCreatureNurture(data.BirdData creatureData, int value)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // The value argument is recorded as "room_index" and also used as the event value
            // below.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("creature_id", creatureData.birdId),
                    new data.AnalyticsParameterData("creature_user_id", creatureData.userBirdId),
                    new data.AnalyticsParameterData("gene_id", creatureData.geneId),
                    new data.AnalyticsParameterData("rarity_id", creatureData.rarityID),
                    new data.AnalyticsParameterData("room_index", value)
            };

            // Logged under the nurture end event.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_NURTURE_END, value, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventRespin(int respinCount, int price)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("respin_count", respinCount, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("price", price, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The respin count is the event value; the price is sent separately.
            eventParrams = InitBaseParamsAndMerge(EVENT_RESPIN, respinCount, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCreatureUnlocked(int cardId)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("card_id", cardId, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The card id is both the only local parameter and the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_UNLOCKED, cardId, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCreatureNurtureStart(data.BirdData creatureData)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("creature_id", creatureData.birdId),
                    new data.AnalyticsParameterData("gene_id", creatureData.geneId),
                    new data.AnalyticsParameterData("rarity_id", creatureData.rarityID)
            };

            // The catalogue id string is parsed as the event value; a non-numeric id leaves the
            // result null.
            eventParrams = InitBaseParamsAndMerge(EVENT_CREATURE_NURTURE_START, int.Parse(creatureData.birdId), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCloseUpPlayMode(int dogId)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Only base parameters; the dog id is the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_CLOSE_UP_PLAYMODE, dogId);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventHappyDog()
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Only base parameters with a value of 0.
            eventParrams = InitBaseParamsAndMerge(EVENT_HAPPY_DOG, 0);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventSpecialOfferPopUpDialog(string eventName, string type, string offerId)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("type", type),
                    new data.AnalyticsParameterData("offerId", offerId)
            };

            // offerId must parse as an integer for the event value, and the caller's event name
            // must be mapped in Init.
            eventParrams = InitBaseParamsAndMerge(eventName, int.Parse(offerId), parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventDoubleFoodAfterAd(string eventName, string doublesFood, int foodCount)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("doublesFood", doublesFood, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("foodCount", foodCount, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The food count is the event value; the caller passes the event name.
            eventParrams = InitBaseParamsAndMerge(eventName, foodCount, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventShareForFriends(string eventName)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // A fixed value of 1 per share, with only base parameters.
            eventParrams = InitBaseParamsAndMerge(eventName, 1f);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCompleteShareForFriends(string eventName)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Same shape as the share event: a value of 1 and only base parameters.
            eventParrams = InitBaseParamsAndMerge(eventName, 1f);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventCloseUpByEventName(string eventName, string type)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("type", type, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The caller passes one of the close-up event names; the type string is the only local
            // field.
            eventParrams = InitBaseParamsAndMerge(eventName, 0f, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogCardSellEvent(data.CardData cardData, int sellPriceTokens)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("card_id", cardData.id, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The token sale price is the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_CARD_SELL, sellPriceTokens, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogCardBuyEvent(data.CardData cardData, int priceTokens)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("card_id", cardData.id, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The token purchase price is the event value.
            eventParrams = InitBaseParamsAndMerge(EVENT_CARD_BUY, priceTokens, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogSpeedUpEvent(string eventName, int diamondSpent, long time)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // userData here is the cached field from an earlier merge or SetUserProperties call;
            // if neither has run yet it is null, and the method returns null. The base block
            // appended later adds its own diamond_balance entry, read afresh from DataManager.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("amount", diamondSpent, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("diamond_balance", userData.feather),
                    new data.AnalyticsParameterData("time", time, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The diamonds spent are the event value; the caller chooses which speed-up event name
            // applies.
            eventParrams = InitBaseParamsAndMerge(eventName, diamondSpent, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventSignUp(string eventName, string type)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Reads the Facebook id straight from DataManager rather than from the cached field.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("type", type, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("fb_id", DataManager.GetInstanse().userData.fbId, data.AnalyticsParameterData.FIRST_PRIORITY)
            };

            // The caller's event name, typically a sign-up event, must be present in the category
            // map.
            eventParrams = InitBaseParamsAndMerge(eventName, 0f, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogEventWithOneParameters(string eventName, int value)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Only base parameters, with the given integer as the event value.
            eventParrams = InitBaseParamsAndMerge(eventName, value);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogBaseParrams(string eventName)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Only base parameters with a value of 0, under any mapped event name.
            eventParrams = InitBaseParamsAndMerge(eventName, 0f);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    /// <summary>
    /// Событие: просмотр рекламы закончен
    /// </summary>
    public virtual data.AnalyticsParameterData[] LogVideoAdComplete(Advert ad)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Ad metadata copied from the advert's data; a null adData throws and the method
            // returns null.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("ad_id", ad.adData.adID),
                    new data.AnalyticsParameterData("ad_name", ad.adData.adName, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("ad_probability", ad.adData.adProbability),
                    new data.AnalyticsParameterData("reward_type", ad.adData.rewardType),
                    new data.AnalyticsParameterData("reward_value", ad.adData.rewardValue),
                    new data.AnalyticsParameterData("view_count", ad.adData.viewCount)
            };

            // This is logged under the video_ad_complete event and category.
            eventParrams = InitBaseParamsAndMerge(EVENT_VIDEO_AD_COMPLETE, 0f, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    public virtual data.AnalyticsParameterData[] LogCrossPromotionAdComplete(string eventName, AdData ad)
    {
        data.AnalyticsParameterData[] eventParrams = null;

        try
        {
            // Cross-promotion fields from the ad data. The package name carries the first
            // priority.
            var parameters = new data.AnalyticsParameterData[]
            {
                    new data.AnalyticsParameterData("ad_package_name", ad.packageName, data.AnalyticsParameterData.FIRST_PRIORITY),
                    new data.AnalyticsParameterData("probability", ad.probability),
                    new data.AnalyticsParameterData("reward_type", ad.rewardType),
                    new data.AnalyticsParameterData("reward_value", ad.rewardValue)
            };

            // This is logged under the event name passed by the caller.
            eventParrams = InitBaseParamsAndMerge(eventName, 0f, parameters);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParrams;
    }

    #endregion
}
