/*
 * Forwards game analytics events to Firebase Analytics by overriding the logging hooks of
 * AnalyticsBaseManager. Almost every Log override follows one path: get an array of
 * AnalyticsParameterData from the matching base method or from the InitBaseParamsAndMerge helper,
 * convert it to Firebase Parameter objects through CreateFireBaseParametrs, send it with
 * FirebaseAnalytics.LogEvent under a fixed or composed event name, and return the same array to
 * the caller. Each override wraps this in a try/catch that writes only the stack trace to the
 * Unity log, so exceptions never reach the calling game code. SetUserProperties copies profile
 * fields from userData into Firebase user properties, which Firebase attaches to events logged
 * after that call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using data;
/// <summary>
/// Declares no fields of its own; userData and the EVENT_ name constants it uses are members it
/// reads but does not declare here.
/// </summary>
public class AnalyticsFireBaseManager : AnalyticsBaseManager
{
    /// <summary>
    /// Does nothing beyond running the base constructor, so any setup the manager needs happens in
    /// AnalyticsBaseManager.
    /// </summary>
    public AnalyticsFireBaseManager():base()
    {
    }

    #region INIT

    /// <summary>
    /// Sets the base class's user properties and then the Firebase-specific ones, converting
    /// numeric and flag values to text because Firebase user properties are stored as strings.
    /// </summary>
    public override void SetUserProperties()
    {
        try
        {
            // The base call runs first; if it throws, control jumps to the catch and none of the
            // Firebase properties below are set.
            base.SetUserProperties();
            // Sets the Firebase user id from userData.id, so events that follow are tied to that
            // id.
            FirebaseAnalytics.SetUserId(userData.id);
            // The key is Firebase's predefined level parameter name rather than a custom string,
            // and the level is sent as its ToString() text.
            FirebaseAnalytics.SetUserProperty(
              FirebaseAnalytics.ParameterLevel,
              userData.level.ToString());
            // The market property takes its value from util.UtilConstants rather than from
            // userData, so it does not depend on the current player.
            FirebaseAnalytics.SetUserProperty(
             "market",
              util.UtilConstants.CONFIG_VERSION);
            // Properties are set one at a time in this order; if any call throws, every property
            // after it is skipped and the exception is only logged.
            FirebaseAnalytics.SetUserProperty(
              "paying_user",
              userData.isPayingUser.ToString());
            FirebaseAnalytics.SetUserProperty(
              "registration_date",
              userData.registrationDate);
            FirebaseAnalytics.SetUserProperty(
              "age",
              userData.age.ToString());
            FirebaseAnalytics.SetUserProperty(
              "gender",
              userData.gender);
        }
        catch (Exception e)
        {
            // Only the stack trace is written, not the exception message or type, so this log line
            // shows where the failure happened but not what it was.
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
    }
    #endregion

    #region PUBLIC

    /// <summary>
    /// Converts base-built parameter data to the form FirebaseAnalytics.LogEvent takes by copying
    /// each entry's prebuilt fireBaseParameter, keeping both order and length: three entries in
    /// give a three-element array with slot i taken from entry i.
    /// </summary>
    public Parameter[] CreateFireBaseParametrs(AnalyticsParameterData[] eventParametrs)
    {
        // The array is created before the try block, so a null input throws NullReferenceException
        // to the caller; every Log method below calls this inside its own try, where that
        // exception is caught and the event is not sent.
        Parameter[] parametrs = new Parameter[eventParametrs.Length];
        try
        {
            // If an entry is null, reading its fireBaseParameter throws, the loop stops, and the
            // array is still returned with that slot and every later one left null.
            for (int i = 0; i < eventParametrs.Length; i++)
            {
                parametrs[i] = eventParametrs[i].fireBaseParameter;
            }
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return parametrs;

    }

    #endregion

    #region LOG
    /// <summary>
    /// Passes straight to the base unchanged and sends no Firebase event; it only builds parameter
    /// data for callers in the base class.
    /// </summary>
    protected override AnalyticsParameterData[] CreateRewardsParams(List<RewardData> rewardList)
    {
        return base.CreateRewardsParams(rewardList);
    }

    /// <summary>
    /// Protected, unlike the other Log overrides, so only the class hierarchy can trigger the
    /// special-offer purchase event.
    /// </summary>
    protected override AnalyticsParameterData[] LogSpecialOfferBuy()
    {
        // Starts as null, so if the base call throws, the method returns null and nothing is sent
        // to Firebase.
        AnalyticsParameterData[] parametrs = null;
        try
        {
            parametrs = base.LogSpecialOfferBuy();
            // The event name is the fixed EVENT_BUY_SPECIAL_OFFER; all details about the offer
            // travel in the parameters built by the base.
            FirebaseAnalytics.LogEvent(EVENT_BUY_SPECIAL_OFFER, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventForDialog(string dialogName, string actionName)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // dialogName and actionName only reach the base builder; the Firebase event name is
            // always EVENT_DIALOG, so dialogs and actions are told apart only by parameters.
            parametrs = base.LogEventForDialog(dialogName, actionName);
            FirebaseAnalytics.LogEvent(EVENT_DIALOG, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventFoodOrder(UserFoodContractData userFoodContractData, int updatePrice)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // updatePrice goes only to the base builder along with the contract data; the event
            // name stays EVENT_OVEN_ORDER whatever the price.
            parametrs = base.LogEventFoodOrder(userFoodContractData, updatePrice);
            FirebaseAnalytics.LogEvent(EVENT_OVEN_ORDER, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventClaimOven(UserFoodContractData userFoodContractData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // If the base call throws, the catch below returns early, which gives the same null
            // result as falling through to the final return.
            parametrs = base.LogEventClaimOven(userFoodContractData);
            FirebaseAnalytics.LogEvent(EVENT_CLAIM_FOOD, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
            return parametrs;
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventPickDog(CardData cardData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The base builds the parameters from cardData; the event is sent under the fixed
            // EVENT_PICK_DOG name whatever card is picked.
            parametrs = base.LogEventPickDog(cardData);
            FirebaseAnalytics.LogEvent(EVENT_PICK_DOG, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);

        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventUpgradeOven(FoodContractData foodContractData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // If the base builder throws for this contract, LogEvent is never reached and the
            // caller gets null.
            parametrs = base.LogEventUpgradeOven(foodContractData);
            FirebaseAnalytics.LogEvent(EVENT_OVEN_UPGRADE, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventUpgradeRoom(int roomIndex, int upgradePrice, int newLevel, string priceType)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // roomIndex, price, new level and price type all go into the parameters only; the
            // event name does not vary by room, unlike LogEventBuyNewRoom below.
            parametrs = base.LogEventUpgradeRoom(roomIndex, upgradePrice, newLevel, priceType);
            FirebaseAnalytics.LogEvent(EVENT_UPGRADE_ROOM, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventPayment(string eventName, string transactionID, float moneySpent, string sku, string isoCurrencyCode, string market)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The Firebase event name is whatever the caller passes in eventName rather than a
            // constant, so different purchase events share one parameter builder.
            parametrs = base.LogEventPayment(eventName, transactionID, moneySpent, sku, isoCurrencyCode, market);
            FirebaseAnalytics.LogEvent(eventName,
                CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventPackBuy(ChestData chestData, List<RewardData> rewardList)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            parametrs = base.LogEventPackBuy(chestData, rewardList);
            // Builds a per-chest event name: a chest id of 3 gives EVENT_PACK_BUY followed by
            // "_3". chestData.id is read only after the base call has succeeded.
            string eventNameFormat = EVENT_PACK_BUY + "_" + chestData.id;
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventBuyNewRoom(int roomNumber, int coinSpent)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The Firebase name carries the room number, but the parameters are built by
            // InitBaseParamsAndMerge under the plain EVENT_BUY_NEW_ROOM name with coinSpent as its
            // value, and the base LogEventBuyNewRoom is not called. For roomNumber 4 and coinSpent
            // 500 the event is sent as EVENT_BUY_NEW_ROOM plus "_4", with 500 passed to the
            // helper.
            string eventNameFormat = EVENT_BUY_NEW_ROOM + "_" + roomNumber;
            parametrs = InitBaseParamsAndMerge(EVENT_BUY_NEW_ROOM, coinSpent);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventAboutFriend(string eventName, string userId, int friendCount)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The caller picks the event name, so one builder serves every friend-related event;
            // userId and friendCount go only into the parameters.
            parametrs = base.LogEventAboutFriend(eventName, userId, friendCount);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogGiftEvent(string eventName, GiftData giftData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Gift events also use a caller-supplied name, with the gift details turned into
            // parameters by the base.
            parametrs = base.LogGiftEvent(eventName, giftData);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogGoalEvent(GoalData goalData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The name is composed before the base call, so a null goalData throws here and the
            // base builder is never reached; goal Id 7 gives EVENT_COMPLETE_GOAL plus "_7".
            string eventNameFormat = EVENT_COMPLETE_GOAL + "_" + goalData.Id;
            parametrs = base.LogGoalEvent(goalData);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
            // Returning inside the try gives the same result as the final return after the catch.
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

  

    public override AnalyticsParameterData[] LogDailyQuestCompleteEvent(QuestData questData, int currentIndex,
       List<RewardData> rewardList, string rewardStatus, int successProcent)
    {

        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The suffix is the caller's currentIndex, not a quest id: index 2 gives
            // EVENT_DAILY_QUEST_COMPLETE plus "_2", so the same quest logged at another index goes
            // under a different event name.
            string eventNameFormat = EVENT_DAILY_QUEST_COMPLETE + "_" + currentIndex;
            // rewardList, rewardStatus and successProcent reach only the parameters; none of them
            // affects the event name.
            parametrs = base.LogDailyQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogDailyQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
    {

        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Uses the same index-based suffix as the completion event, so index 2 gives
            // EVENT_DAILY_QUEST_START plus "_2", and the start and completion events for one index
            // share the suffix.
            string eventNameFormat = EVENT_DAILY_QUEST_START + "_" + currentIndex;
            parametrs = base.LogDailyQuestStartEvent(questData, currentIndex, successProcent);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;

    }


    public override AnalyticsParameterData[] LogStoryQuestCompleteEvent(QuestData questData, int currentIndex,
        List<RewardData> rewardList, string rewardStatus, int successProcent)
    {

        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Both chapter and index go into the name: chapterId 1 and currentIndex 5 give
            // EVENT_STORY_QUEST_COMPLETE plus "_1_5". questData is read here, before the base
            // call, so a null quest throws before any parameters are built.
            string eventNameFormat = EVENT_STORY_QUEST_COMPLETE + "_" + (questData.chapterId) + "_"
                + currentIndex;

            parametrs = base.LogStoryQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogStoryQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Built the same way as the story completion name, so the start and completion events
            // for one quest carry the same chapter and index suffix.
            string eventNameFormat = EVENT_STORY_QUEST_START + "_" + (questData.chapterId) + "_"
                + currentIndex;


            parametrs = base.LogStoryQuestStartEvent(questData, currentIndex, successProcent);
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogUserLevelUp()
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Builds parameters with InitBaseParamsAndMerge and a value of 0 instead of calling
            // the base LogUserLevelUp, so the event carries whatever that helper produces for
            // EVENT_LEVEL_UP.
            parametrs = InitBaseParamsAndMerge(EVENT_LEVEL_UP, 0);
            FirebaseAnalytics.LogEvent(EVENT_LEVEL_UP, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogThemeBuyEvent(ShopItemData shopItemData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Theme purchases are sent under the fixed EVENT_THEME_BUY name with the base-built
            // parameters for the shop item.
            parametrs = base.LogThemeBuyEvent(shopItemData);
            FirebaseAnalytics.LogEvent(EVENT_THEME_BUY, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogItemBuyEvent(ItemData itemData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Item purchases use EVENT_ITEM_BUY; the matching sale path is LogItemSellEvent below.
            parametrs = base.LogItemBuyEvent(itemData);
            FirebaseAnalytics.LogEvent(EVENT_ITEM_BUY, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return parametrs;
    }


    public override AnalyticsParameterData[] LogCardBuyEvent(CardData cardData, int priceTokens)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // priceTokens reaches only the parameters; the event name is always EVENT_CARD_BUY,
            // mirrored by LogCardSellEvent for sales.
            parametrs = base.LogCardBuyEvent(cardData, priceTokens);
            FirebaseAnalytics.LogEvent(EVENT_CARD_BUY, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }



    public override AnalyticsParameterData[] LogItemSellEvent(ItemData itemData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // If the base builder throws for this item, the sell event is not sent and null is
            // returned.
            parametrs = base.LogItemSellEvent(itemData);
            FirebaseAnalytics.LogEvent(EVENT_ITEM_SELL, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogItemMoveEvent(string itemId, string itemName, int moveFrom, int moveTo)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The item identity and both positions go into parameters only; the event name is the
            // fixed EVENT_ITEM_MOVE.
            parametrs = base.LogItemMoveEvent(itemId, itemName, moveFrom, moveTo);
            FirebaseAnalytics.LogEvent(EVENT_ITEM_MOVE, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogTutorialStep(int step, TutorialStep tutorialStep)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Looks up the active sub-step before the base call: if currentSubStepIndex is outside
            // tutorialSubSteps, or any object in that chain is null, the exception is caught, the
            // base builder never runs and null is returned.
            int subSteptId = tutorialStep.stepData.tutorialSubSteps[tutorialStep.currentSubStepIndex].subStepData.id;
            parametrs = base.LogTutorialStep(step, tutorialStep);
            // Step data id 3 and sub-step id 12 give EVENT_TUTORIAL_STEPS plus "_3_subStep_12";
            // the step argument itself reaches only the base builder.
            string eventNameFormat = EVENT_TUTORIAL_STEPS + "_" + tutorialStep.stepData.id + "_subStep_" + subSteptId;
            FirebaseAnalytics.LogEvent(eventNameFormat, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogTutorialFinished()
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Sent once under the fixed EVENT_TUTORIAL_FINISHED name with whatever parameters the
            // base builds.
            parametrs = base.LogTutorialFinished();
            FirebaseAnalytics.LogEvent(EVENT_TUTORIAL_FINISHED, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }


    public override AnalyticsParameterData[] LogCreaturesBreedEventEnd(BirdData dogData1, BirdData dogData2,
       string breedPlace, string dogId, CardData cardData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            long breadTimePeriod = dogData1.breedPeriod + dogData2.breedPeriod;
            // The event name stays EVENT_CREATURE_BREED_END whatever the parents, place or
            // resulting card; those details reach Firebase only through the base-built parameters.
            parametrs = base.LogCreaturesBreedEventEnd(dogData1, dogData2, breedPlace, dogId, cardData);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_BREED_END, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCreaturesBreedEvent(BirdData dogData1, BirdData dogData2, string breedPlace, string childGeneId)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The start of breeding is logged as EVENT_CREATURE_BREED, separate from the end event
            // above, with childGeneId passed to the base builder.
            parametrs = base.LogCreaturesBreedEvent(dogData1, dogData2, breedPlace, childGeneId);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_BREED, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCreatureLevelUpEvent(BirdData dogData, int food = 0)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            parametrs = base.LogCreatureLevelUpEvent(dogData);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_LEVEL_UP, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCreatureMoveEvent(BirdData dogData, int moveFrom, int moveTo)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // moveFrom and moveTo go into the parameters; the event name does not change with the
            // positions.
            parametrs = base.LogCreatureMoveEvent(dogData, moveFrom, moveTo);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_MOVE, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCreatureSellEvent(BirdData creatureData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Creature sales use EVENT_CREATURE_SELL with parameters built from the creature by
            // the base.
            parametrs = base.LogCreatureSellEvent(creatureData);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_SELL, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }


    public override AnalyticsParameterData[] LogEventRoomCoinClaim(int roomIndex, int value)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The collected value and room index go into parameters under the fixed
            // EVENT_FROM_ROOM_COIN_COLLECT name, kept apart from coins collected from creatures
            // below.
            parametrs = base.LogEventRoomCoinClaim(roomIndex, value);
            FirebaseAnalytics.LogEvent(EVENT_FROM_ROOM_COIN_COLLECT, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCreatureCoinCollect(BirdData creatureData, int value)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Coins collected from a creature are logged under EVENT_CREATURE_COIN_COLLECT, a
            // separate name from room coin collection.
            parametrs = base.LogEventCreatureCoinCollect(creatureData, value);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_COIN_COLLECT, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCreatureNurture(BirdData creatureData, int value)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Logged as EVENT_CREATURE_NURTURE_END, the pair of LogEventCreatureNurtureStart
            // below, which sends EVENT_CREATURE_NURTURE_START.
            parametrs = base.LogEventCreatureNurture(creatureData, value);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_NURTURE_END, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventRespin(int respinCount, int price)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // respinCount and price go only into the parameters built by the base; the name is
            // always EVENT_RESPIN.
            parametrs = base.LogEventRespin(respinCount, price);
            FirebaseAnalytics.LogEvent(EVENT_RESPIN, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCreatureUnlocked(int cardId)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Only the card id is passed to the base builder; the event name is the fixed
            // EVENT_CREATURE_UNLOCKED.
            parametrs = base.LogEventCreatureUnlocked(cardId);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_UNLOCKED, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCreatureNurtureStart(BirdData creatureData)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Marks the start of nurturing; the end is logged by LogEventCreatureNurture above.
            parametrs = base.LogEventCreatureNurtureStart(creatureData);
            FirebaseAnalytics.LogEvent(EVENT_CREATURE_NURTURE_START, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCloseUpPlayMode(int dogId)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The id goes to the base builder and the event is sent under EVENT_CLOSE_UP_PLAYMODE.
            parametrs = base.LogEventCloseUpPlayMode(dogId);
            FirebaseAnalytics.LogEvent(EVENT_CLOSE_UP_PLAYMODE, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventHappyDog()
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Takes no arguments, so the parameters depend entirely on what the base method
            // builds.
            parametrs = base.LogEventHappyDog();
            FirebaseAnalytics.LogEvent(EVENT_HAPPY_DOG, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventSpecialOfferPopUpDialog(string eventName, string type, string offerId)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The caller supplies the event name, while type and offerId go into the parameters
            // built by the base.
            parametrs = base.LogEventSpecialOfferPopUpDialog(eventName, type, offerId);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("M=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventDoubleFoodAfterAd(string eventName, string doublesFood, int foodCount)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Reuses the base pop-up builder, passing doublesFood as its type and foodCount as
            // text in the offer id position, so a foodCount of 20 reaches it as "20"; the caller's
            // eventName is used for Firebase.
            parametrs = base.LogEventSpecialOfferPopUpDialog(eventName, doublesFood, foodCount.ToString());
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("M=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventShareForFriends(string eventName)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Share events are sent under the caller's event name with parameters from the base
            // builder.
            parametrs = base.LogEventShareForFriends(eventName);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCompleteShareForFriends(string eventName)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Uses the same caller-named pattern as the share event above, so whether a share
            // started or completed shows only in the name the caller passes.
            parametrs = base.LogEventCompleteShareForFriends(eventName);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
            return parametrs;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventCloseUpByEventName(string eventName, string type)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The caller picks the event name; type goes only into the parameters.
            parametrs = base.LogEventCloseUpByEventName(eventName, type);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCardSellEvent(CardData cardData, int sellPriceTokens)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Card sales use EVENT_CARD_SELL, with the sell price in tokens passed to the base
            // builder.
            parametrs = base.LogCardSellEvent(cardData, sellPriceTokens);
            FirebaseAnalytics.LogEvent(EVENT_CARD_SELL, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogSpeedUpEvent(string eventName, int diamondSpent, long time)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // diamondSpent and time go to the base builder, while the event name comes from the
            // caller so different speed-up actions can share this method.
            parametrs = base.LogSpeedUpEvent(eventName, diamondSpent, time);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventSignUp(string eventName, string type)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // The sign-up method name and type reach Firebase under whatever event name the caller
            // passes.
            parametrs = base.LogEventSignUp(eventName, type);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogEventWithOneParameters(string eventName, int value)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Skips any base override and builds parameters straight from InitBaseParamsAndMerge,
            // so the one integer value enters through that helper under the caller's event name.
            parametrs = InitBaseParamsAndMerge(eventName, value);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogBaseParrams(string eventName)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Same as LogEventWithOneParameters with a value of 0, giving an event that carries
            // only the parameters the helper adds.
            parametrs = InitBaseParamsAndMerge(eventName, 0);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogVideoAdComplete(Advert ad)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Rewarded video completions go under the fixed EVENT_VIDEO_AD_COMPLETE name, with the
            // ad's details built by the base.
            parametrs = base.LogVideoAdComplete(ad);
            FirebaseAnalytics.LogEvent(EVENT_VIDEO_AD_COMPLETE, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return parametrs;
    }

    public override AnalyticsParameterData[] LogCrossPromotionAdComplete(string eventName, AdData ad)
    {
        AnalyticsParameterData[] parametrs = null;
        try
        {
            // Unlike the video ad event, cross-promotion completions use a caller-supplied event
            // name, with the AdData turned into parameters by the base.
            parametrs = base.LogCrossPromotionAdComplete(eventName, ad);
            FirebaseAnalytics.LogEvent(eventName, CreateFireBaseParametrs(parametrs));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        // Returns the parameter array even when sending failed after it was built, so callers get
        // the data even though no event may have reached Firebase.
        return parametrs;
    }
    #endregion
}
