/*
 * Sends the game's analytics events to Unity Analytics, on top of the parameter building done in
 * AnalyticsBaseManager. Most handlers follow one path: the base method or the base helper
 * InitBaseParamsAndMerge builds an AnalyticsParameterData array. CreateUnityParametrs then sorts
 * it, caps it and folds it into a name-to-value dictionary, and Analytics.CustomEvent sends that
 * under a constant, caller-supplied or composed event name. Every handler catches any exception,
 * logs its stack trace and returns the array it managed to build, or null if building failed. The
 * user data, event-name constants and sort comparator are inherited from the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using data;


/// <summary>
/// Each returned array is the same object handed to CreateUnityParametrs, which sorts it in place.
/// After a send, callers therefore see its entries in comparator order, not in the order the base
/// built them.
/// </summary>
public class AnalyticsUnityManager : AnalyticsBaseManager
{
    /// <summary>
    /// Adds no setup of its own and only runs the parameterless base constructor. userData, the
    /// EVENT_ constants and eventParametrsComparator are not declared in this class.
    /// </summary>
    public AnalyticsUnityManager() : base()
    {

    }

    /// <summary>
    /// Runs the base version first, then sets the user id, a derived birth year and a gender on
    /// Unity Analytics, in that order. If a step throws, the Unity calls before it have already
    /// taken effect and the later ones are skipped. The exception is logged and swallowed.
    /// </summary>
    public override void SetUserProperties()
    {
        try
        {
            base.SetUserProperties();
            Analytics.SetUserId(userData.id);
            // userData.age is read as an age in years and turned into a birth year by subtracting
            // it from the current calendar year. For an age of 30 the value passed on is this year
            // minus 30, with no regard to month or day.
            int age = DateTime.Today.Year - userData.age;
            Analytics.SetUserBirthYear(age);
            // The match is exact and case-sensitive: only the strings female and male pick a
            // gender, and anything else, including other casing, maps to Unknown. A null gender
            // throws here, after the id and birth year were already sent.
            if (userData.gender.Equals("female"))
            {
                Analytics.SetUserGender(Gender.Female);
            }
            else if (userData.gender.Equals("male"))
            {
                Analytics.SetUserGender(Gender.Male);
            }
            else
            {
                Analytics.SetUserGender(Gender.Unknown);
            }
        }
        catch (Exception e)
        {
            // Only the stack trace is logged, not the exception type or message. Every handler
            // below follows the same pattern, and none of them rethrows.
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
    }

    /// <summary>
    /// Only delegates, so rewards parameters are built exactly as the base builds them.
    /// </summary>
    protected override AnalyticsParameterData[] CreateRewardsParams(List<RewardData> rewardList)
    {
        return base.CreateRewardsParams(rewardList);
    }

    /// <summary>
    /// Takes no arguments, so whatever it reports is read by the base from its own state. Unlike
    /// most handlers here it is protected.
    /// </summary>
    protected override AnalyticsParameterData[] LogSpecialOfferBuy()
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // If the base throws, eventParameters stays null, no event is sent and null is
            // returned. If only the send fails, the built array is still returned; this holds for
            // every handler below.
            eventParameters = base.LogSpecialOfferBuy();
            // CreateUnityParametrs never returns null. A null array from the base still leads to a
            // CustomEvent call, just with an empty dictionary.
            Analytics.CustomEvent(EVENT_BUY_SPECIAL_OFFER, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// The event name comes from the caller rather than a constant, so one handler can report
    /// different cross-promotion events.
    /// </summary>
    public override AnalyticsParameterData[] LogCrossPromotionAdComplete(string eventName, AdData ad)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCrossPromotionAdComplete(eventName, ad);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Always sent under EVENT_VIDEO_AD_COMPLETE, whichever advert is passed.
    /// </summary>
    public override AnalyticsParameterData[] LogVideoAdComplete(Advert ad)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogVideoAdComplete(ad);
            Analytics.CustomEvent(EVENT_VIDEO_AD_COMPLETE, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// Does not call base.LogBaseParrams; it builds parameters directly with InitBaseParamsAndMerge
    /// and a merged value of 0f, then sends them under the caller's name.
    /// </summary>
    public override AnalyticsParameterData[] LogBaseParrams(string eventName)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = InitBaseParamsAndMerge(eventName, 0f);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
            // Returning inside the try gives the same result as the return after the catch; both
            // hand back the built array.
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Same route as LogBaseParrams, except that the caller's int value is handed to
    /// InitBaseParamsAndMerge in place of 0f.
    /// </summary>
    public override AnalyticsParameterData[] LogEventWithOneParameters(string eventName, int value)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = InitBaseParamsAndMerge(eventName, value);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// eventName and type both go to the base, but only eventName is used as the Unity event name.
    /// </summary>
    public override AnalyticsParameterData[] LogEventSignUp(string eventName, string type)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventSignUp(eventName, type);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// The diamonds spent and the time reach Unity only as whatever parameters the base builds from
    /// them; this override adds nothing but the send.
    /// </summary>
    public override AnalyticsParameterData[] LogSpeedUpEvent(string eventName, int diamondSpent, long time)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogSpeedUpEvent(eventName, diamondSpent, time);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Sent under EVENT_CARD_SELL. The card and its token price appear only through the base's
    /// parameters.
    /// </summary>
    public override AnalyticsParameterData[] LogCardSellEvent(CardData cardData, int sellPriceTokens)
    {

        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCardSellEvent(cardData, sellPriceTokens);
            Analytics.CustomEvent(EVENT_CARD_SELL, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// Mirrors LogCardSellEvent for purchases and sends under EVENT_CARD_BUY.
    /// </summary>
    public override AnalyticsParameterData[] LogCardBuyEvent(CardData cardData, int priceTokens)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCardBuyEvent(cardData, priceTokens);
            Analytics.CustomEvent(EVENT_CARD_BUY, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// type is passed to the base only; the caller's eventName names the Unity event.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCloseUpByEventName(string eventName, string type)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventCloseUpByEventName(eventName, type);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// type and offerId go only to the base. The caller picks the event name, so one handler serves
    /// several pop-up actions.
    /// </summary>
    public override AnalyticsParameterData[] LogEventSpecialOfferPopUpDialog(string eventName, string type, string offerId)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventSpecialOfferPopUpDialog(eventName, type, offerId);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            // This log line begins with an extra M, which sets it apart from the other handlers'
            // messages in the log.
            Debug.Log("M=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// doublesFood arrives as a string and foodCount as an int. Both are passed to the base
    /// unchanged.
    /// </summary>
    public override AnalyticsParameterData[] LogEventDoubleFoodAfterAd(string eventName, string doublesFood, int foodCount)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventDoubleFoodAfterAd(eventName, doublesFood, foodCount);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Share start and share completion have separate handlers of the same shape, and the caller
    /// names the event for each.
    /// </summary>
    public override AnalyticsParameterData[] LogEventShareForFriends(string eventName)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventShareForFriends(eventName);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    public override AnalyticsParameterData[] LogEventCompleteShareForFriends(string eventName)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventCompleteShareForFriends(eventName);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// Takes no input. The base supplies every parameter, and the event always goes out as
    /// EVENT_HAPPY_DOG.
    /// </summary>
    public override AnalyticsParameterData[] LogEventHappyDog()
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventHappyDog();
            Analytics.CustomEvent(EVENT_HAPPY_DOG, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// dogId goes only to the base. The Unity event name is fixed as EVENT_CLOSE_UP_PLAYMODE.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCloseUpPlayMode(int dogId)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventCloseUpPlayMode(dogId);
            Analytics.CustomEvent(EVENT_CLOSE_UP_PLAYMODE, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Only builds the parameters through the base and sends nothing to Unity Analytics, unlike the
    /// neighbouring creature handlers. The array is still returned.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCreatureNurtureStart(BirdData creatureData)
    {
        AnalyticsParameterData[] eventParameters = null;

        try
        {
            eventParameters = base.LogEventCreatureNurtureStart(creatureData);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Sent under EVENT_CREATURE_UNLOCKED. The card id reaches Unity only through the base's
    /// parameters.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCreatureUnlocked(int cardId)
    {
        AnalyticsParameterData[] eventParameters = null;

        try
        {
            eventParameters = base.LogEventCreatureUnlocked(cardId);
            Analytics.CustomEvent(EVENT_CREATURE_UNLOCKED, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// respinCount and price go to the base, and the result is sent under EVENT_RESPIN.
    /// </summary>
    public override AnalyticsParameterData[] LogEventRespin(int respinCount, int price)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventRespin(respinCount, price);
            Analytics.CustomEvent(EVENT_RESPIN, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Like LogEventCreatureNurtureStart, this builds the array through the base but sends no Unity
    /// event.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCreatureNurture(BirdData creatureData, int value)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventCreatureNurture(creatureData, value);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Creature coin collection is sent under EVENT_CREATURE_COIN_COLLECT.
    /// </summary>
    public override AnalyticsParameterData[] LogEventCreatureCoinCollect(BirdData creatureData, int value)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventCreatureCoinCollect(creatureData, value);
            Analytics.CustomEvent(EVENT_CREATURE_COIN_COLLECT, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Room coin claims use EVENT_FROM_ROOM_COIN_COLLECT, a different constant from the creature
    /// coin collection above.
    /// </summary>
    public override AnalyticsParameterData[] LogEventRoomCoinClaim(int roomIndex, int value)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventRoomCoinClaim(roomIndex, value);
            Analytics.CustomEvent(EVENT_FROM_ROOM_COIN_COLLECT, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Sent under EVENT_CREATURE_SELL with the parameters the base builds from the creature.
    /// </summary>
    public override AnalyticsParameterData[] LogCreatureSellEvent(BirdData creatureData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCreatureSellEvent(creatureData);
            Analytics.CustomEvent(EVENT_CREATURE_SELL, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// moveFrom and moveTo are plain ints handed to the base; this override does no checking of its
    /// own.
    /// </summary>
    public override AnalyticsParameterData[] LogCreatureMoveEvent(BirdData dogData, int moveFrom, int moveTo)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogCreatureMoveEvent(dogData, moveFrom, moveTo);
            Analytics.CustomEvent(EVENT_CREATURE_MOVE, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// food defaults to 0 when the caller omits it. No Unity event is sent here; only the base's
    /// array is built and returned.
    /// </summary>
    public override AnalyticsParameterData[] LogCreatureLevelUpEvent(BirdData dogData, int food = 0)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCreatureLevelUpEvent(dogData, food);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Breeding start is sent under EVENT_CREATURE_BREED, while the matching end handler below
    /// sends nothing.
    /// </summary>
    public override AnalyticsParameterData[] LogCreaturesBreedEvent(BirdData dogData1, BirdData dogData2, string breedPlace, string childGeneId)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogCreaturesBreedEvent(dogData1, dogData2, breedPlace, childGeneId);
            Analytics.CustomEvent(EVENT_CREATURE_BREED, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Builds the breed-end parameters through the base only; no Unity event is sent.
    /// </summary>
    public override AnalyticsParameterData[] LogCreaturesBreedEventEnd(BirdData dogData1, BirdData dogData2, string breedPlace, string dogId, CardData cardData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogCreaturesBreedEventEnd(dogData1, dogData2, breedPlace, dogId, cardData);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Builds the tutorial-step parameters through the base and returns them without sending
    /// anything to Unity Analytics.
    /// </summary>
    public virtual AnalyticsParameterData[] LogTutorialStep(int step, TutorialStep tutorialStep)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogTutorialStep(step, tutorialStep);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Tutorial completion is sent under EVENT_TUTORIAL_FINISHED with the base's parameters.
    /// </summary>
    public override AnalyticsParameterData[] LogTutorialFinished()
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogTutorialFinished();
            Analytics.CustomEvent(EVENT_TUTORIAL_FINISHED, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// itemId, itemName and both positions go to the base, and the result is sent under
    /// EVENT_ITEM_MOVE.
    /// </summary>
    public override AnalyticsParameterData[] LogItemMoveEvent(string itemId, string itemName, int moveFrom, int moveTo)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogItemMoveEvent(itemId, itemName, moveFrom, moveTo);
            Analytics.CustomEvent(EVENT_ITEM_MOVE, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Item sales go under EVENT_ITEM_SELL, and purchases in the next handler under EVENT_ITEM_BUY.
    /// </summary>
    public override AnalyticsParameterData[] LogItemSellEvent(ItemData itemData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogItemSellEvent(itemData);
            Analytics.CustomEvent(EVENT_ITEM_SELL, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    public override AnalyticsParameterData[] LogItemBuyEvent(ItemData itemData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogItemBuyEvent(itemData);
            Analytics.CustomEvent(EVENT_ITEM_BUY, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Theme purchases are sent under EVENT_THEME_BUY with the base's parameters for the shop item.
    /// </summary>
    public override AnalyticsParameterData[] LogThemeBuyEvent(ShopItemData shopItemData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogThemeBuyEvent(shopItemData);
            Analytics.CustomEvent(EVENT_THEME_BUY, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Built like LogBaseParrams, with InitBaseParamsAndMerge and 0f, but always under
    /// EVENT_LEVEL_UP. It takes no arguments and does not call base.LogUserLevelUp.
    /// </summary>
    public override AnalyticsParameterData[] LogUserLevelUp()
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = InitBaseParamsAndMerge(EVENT_LEVEL_UP, 0f);
            Analytics.CustomEvent(EVENT_LEVEL_UP, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogStoryQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // The name carries chapter and step, so each quest step is a separate Unity event:
            // chapterId 3 and currentIndex 2 give EVENT_STORY_QUEST_START followed by _3_2. It is
            // built before the base call, so a null questData throws here and null is returned
            // with no parameters built.
            string eventName = EVENT_STORY_QUEST_START + "_" + questData.chapterId + "_" + currentIndex;
            eventParameters = base.LogStoryQuestStartEvent(questData, currentIndex, successProcent);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogStoryQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // Same naming scheme as the start event, with EVENT_STORY_QUEST_COMPLETE, the chapter
            // id and the index. rewardList, rewardStatus and successProcent reach Unity only
            // through the base's parameters.
            string eventName = EVENT_STORY_QUEST_COMPLETE + "_" + questData.chapterId + "_" + currentIndex;
            eventParameters = base.LogStoryQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogDailyQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // Daily quests are named by index alone, with no chapter: index 4 gives
            // EVENT_DAILY_QUEST_START followed by _4. questData is not read here, so a null
            // questData is passed on to the base.
            string eventName = EVENT_DAILY_QUEST_START + "_" + currentIndex;
            eventParameters = base.LogDailyQuestStartEvent(questData, currentIndex, successProcent);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    public override AnalyticsParameterData[] LogDailyQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // Uses the same index-only naming as the daily start event, with
            // EVENT_DAILY_QUEST_COMPLETE as the prefix.
            string eventName = EVENT_DAILY_QUEST_COMPLETE + "_" + currentIndex;
            eventParameters = base.LogDailyQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogGoalEvent(GoalData goalData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // Each goal gets its own event name from its Id: Id 12 gives EVENT_COMPLETE_GOAL
            // followed by _12. A null goalData throws here, before the base runs.
            string eventName = EVENT_COMPLETE_GOAL + "_" + goalData.Id;
            eventParameters = base.LogGoalEvent(goalData);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogGiftEvent(string eventName, GiftData giftData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             // The caller's eventName is both passed to the base and used unchanged for the Unity
             // event.
             eventParameters = base.LogGiftEvent(eventName, giftData);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogEventAboutFriend(string eventName, string userId, int friendCount)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // userId and friendCount go only to the base, and the caller's eventName is sent
            // unchanged.
            eventParameters = base.LogEventAboutFriend(eventName, userId, friendCount);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// roomNumber is not used. Only coinSpent is merged in.
    /// </summary>
    public override AnalyticsParameterData[] LogEventBuyNewRoom(int roomNumber, int coinSpent)
    {
        AnalyticsParameterData[] eventParameters = null;
        try {
            // Builds with InitBaseParamsAndMerge directly instead of base.LogEventBuyNewRoom, the
            // same helper LogBaseParrams and LogUserLevelUp use.
            eventParameters = InitBaseParamsAndMerge(EVENT_BUY_NEW_ROOM, coinSpent);
            Analytics.CustomEvent(EVENT_BUY_NEW_ROOM, CreateUnityParametrs(eventParameters));

        } catch (Exception e) {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogEventPackBuy(ChestData chestData, List<RewardData> rewardList)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventPackBuy(chestData, rewardList);
            // Unlike the quest and goal handlers, the name is built after the base call. If
            // chestData.id cannot be read, the base's array is still returned but nothing is sent.
            // Pack id 7 goes out as EVENT_PACK_BUY followed by _7.
            string eventName = EVENT_PACK_BUY + "_" + chestData.id;
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    public override AnalyticsParameterData[] LogEventPayment(string eventName, string transactionID, float moneySpent, string sku, string isoCurrencyCode, string market)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            // The transaction id, amount, SKU, currency code and market are all left to the base.
            // The payment is then reported as a plain custom event under the caller's name.
            eventParameters = base.LogEventPayment(eventName, transactionID, moneySpent, sku, isoCurrencyCode, market);
            Analytics.CustomEvent(eventName, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// Dialog actions are built through the base only; no Unity event is sent from this handler.
    /// </summary>
    public override AnalyticsParameterData[] LogEventForDialog(string dialogName, string actionName)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogEventForDialog(dialogName, actionName);
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Oven upgrades are sent under EVENT_OVEN_UPGRADE with the base's parameters for the food
    /// contract.
    /// </summary>
    public override AnalyticsParameterData[] LogEventUpgradeOven(FoodContractData foodContractData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogEventUpgradeOven(foodContractData);
            Analytics.CustomEvent(EVENT_OVEN_UPGRADE, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);

        }

        return eventParameters;

    }

    /// <summary>
    /// updatePrice goes to the base with the user's contract, and the result is sent under
    /// EVENT_OVEN_ORDER.
    /// </summary>
    public override AnalyticsParameterData[] LogEventFoodOrder(UserFoodContractData userFoodContractData, int updatePrice)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogEventFoodOrder(userFoodContractData, updatePrice);
            Analytics.CustomEvent(EVENT_OVEN_ORDER, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Food claims are sent under EVENT_CLAIM_FOOD, a separate constant from the order and upgrade
    /// events above.
    /// </summary>
    public override AnalyticsParameterData[] LogEventClaimOven(UserFoodContractData userFoodContractData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
            eventParameters = base.LogEventClaimOven(userFoodContractData);
            Analytics.CustomEvent(EVENT_CLAIM_FOOD, CreateUnityParametrs(eventParameters));
            return eventParameters;
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Sent under EVENT_PICK_DOG with the parameters the base builds from the card.
    /// </summary>
    public override AnalyticsParameterData[] LogEventPickDog(CardData cardData)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogEventPickDog(cardData);
            Analytics.CustomEvent(EVENT_PICK_DOG, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        return eventParameters;
    }

    /// <summary>
    /// Room index, price, new level and priseType all go to the base. The Unity event name is fixed
    /// as EVENT_UPGRADE_ROOM.
    /// </summary>
    public override AnalyticsParameterData[] LogEventUpgradeRoom(int roomIndex, int upgradePrice, int newLevel, string priseType)
    {
        AnalyticsParameterData[] eventParameters = null;
        try
        {
             eventParameters = base.LogEventUpgradeRoom(roomIndex, upgradePrice, newLevel, priseType);
            Analytics.CustomEvent(EVENT_UPGRADE_ROOM, CreateUnityParametrs(eventParameters));
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }
        return eventParameters;
    }

    /// <summary>
    /// Turns a parameter array into the dictionary Analytics.CustomEvent takes. It sorts the
    /// caller's array in place with the inherited eventParametrsComparator, keeps at most the first
    /// 10 entries in that order and merges entries that share a name. It never returns null: on any
    /// exception it logs and returns what it had added so far, which for a null array is an empty
    /// dictionary.
    /// </summary>
    public Dictionary<string, object> CreateUnityParametrs(AnalyticsParameterData[] eventParametrs)
    {
        Dictionary<string, object> analyticsParameters = new Dictionary<string, object>();
        try
        {
             // Sorting happens before the cap, so the comparator decides which ten entries are
             // kept. The sort also reorders the array that the handlers return to their callers.
             Array.Sort(eventParametrs, eventParametrsComparator);
            // The cap counts array entries, not distinct names. With twelve entries the two that
            // sort last are dropped, and two entries sharing a name use two of the ten slots while
            // yielding one key.
            int maxSended = 10;
            // A null entry or a null parameterName throws inside this loop. The outer catch then
            // ends it, and only the entries added before that point are sent.
            for (int i = 0; i < eventParametrs.Length; i++)
            {
                if (i >= maxSended)
                {
                    break;
                }
                // A repeated name is merged by adding both values as Int32: coins=5 and coins=7
                // become a single coins=12. The sum replaces the stored value with a boxed int
                // even if the originals were strings or floats; Convert.ToInt32 rounds, so 2.6 and
                // 1 give 4.
                if (analyticsParameters.ContainsKey(eventParametrs[i].parameterName))
                {
                    // If either value cannot be converted to Int32, such as a non-numeric string
                    // or a number outside the Int32 range, the empty catch keeps the earlier value
                    // and silently drops the later one.
                    try
                    {
                        analyticsParameters[eventParametrs[i].parameterName] = Convert.ToInt32(analyticsParameters[eventParametrs[i].parameterName]) + Convert.ToInt32(eventParametrs[i].parameterValue);
                    }
                    catch (Exception) { }
                }
                else
                {
                    // The first occurrence of a name is stored as-is, keeping the value's original
                    // type.
                    analyticsParameters.Add(eventParametrs[i].parameterName, eventParametrs[i].parameterValue);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("=====Analytycs catched expetion " + e.StackTrace);
        }

        // Handlers send this dictionary even when it is empty.
        return analyticsParameters;
    }
}
