/*
 * Fans every analytics call out to the provider senders in senders through the private Send
 * helper, and hands back what the first one returned. The instance property builds the manager on
 * demand on a new object that survives scene loads. Init both records the running manager as
 * current and adds the three senders to that same object. Until Init has run, senders stays empty,
 * so each log call reaches no provider and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using data;

/// <summary>
/// The game's analytics entry point. It carries one sender per provider (Firebase, DevToDev,
/// Unity) on its own object and hands every event to each of them, through their common base
/// class; the parameters of the first sender are returned.
/// </summary>
public class AnalyticsManager : AnalyticsBaseManager
{
	/// <summary>Sent as the "extension" parameter of the next dialog events.</summary>
	public static string DIALOG_PARAMETER_EXTENSION = string.Empty;

	/// <summary>
	/// The manager that instance returns; it is replaced whenever another manager runs Init, so the
	/// last one initialised wins.
	/// </summary>
	private static AnalyticsManager current;

	/// <summary>
	/// An empty array rather than null, so calls made before Init loop zero times instead of
	/// throwing.
	/// </summary>
	private AnalyticsBaseManager[] senders = new AnalyticsBaseManager[0];

	public static AnalyticsManager instance
	{
		get
		{
			// Unity's == also treats a destroyed manager as null, so a destroyed one is replaced
			// by a fresh object here.
			if (current == null)
			{
				GameObject holder = new GameObject("AnalyticsManager");
				// Keeps the holder, and so the manager and the senders added to it, alive when a
				// new scene loads.
				DontDestroyOnLoad(holder);
				current = holder.AddComponent<AnalyticsManager>();
			}
			return current;
		}
	}

	protected override void Init()
	{
		base.Init();
		current = this;
		// The order here is the order events are sent in, and the first entry, the Firebase
		// sender, supplies every returned parameter array.
		senders = new AnalyticsBaseManager[]
		{
			gameObject.AddComponent<AnalyticsFireBaseManager>(),
			gameObject.AddComponent<AnalyticsDevToDevManager>(),
			gameObject.AddComponent<AnalyticsUnityManager>()
		};
	}

	public override void SetUserProperties()
	{
		// Not routed through Send because nothing is returned; each sender sets its own properties
		// in array order.
		for (int i = 0; i < senders.Length; i++)
		{
			senders[i].SetUserProperties();
		}
	}

	/// <summary>
	/// Runs log once per sender, in array order, and returns only the first result. With the three
	/// senders, the arrays built by the DevToDev and Unity senders are dropped; with none, null
	/// comes back.
	/// </summary>
	private AnalyticsParameterData[] Send(System.Func<AnalyticsBaseManager, AnalyticsParameterData[]> log)
	{
		AnalyticsParameterData[] first = null;
		for (int i = 0; i < senders.Length; i++)
		{
			AnalyticsParameterData[] sent = log(senders[i]);
			// Only the first sender's result is kept, even if it is null while later ones are not.
			if (i == 0)
			{
				first = sent;
			}
		}
		return first;
	}

	public override AnalyticsParameterData[] LogBaseParrams(string eventName)
	{
		// Each override below wraps its own arguments in a lambda, so Send can replay the same
		// call on every sender.
		return Send(s => s.LogBaseParrams(eventName));
	}

	public override AnalyticsParameterData[] LogEventWithOneParameters(string eventName, int value)
	{
		return Send(s => s.LogEventWithOneParameters(eventName, value));
	}

	public override AnalyticsParameterData[] LogEventForDialog(string dialogName, string actionName)
	{
		return Send(s => s.LogEventForDialog(dialogName, actionName));
	}

	public override AnalyticsParameterData[] LogCardSellEvent(CardData cardData, int sellPriceTokens)
	{
		return Send(s => s.LogCardSellEvent(cardData, sellPriceTokens));
	}

	/// <summary>
	/// food defaults to 0 here and is always passed on explicitly, so any default declared by a
	/// sender is not used.
	/// </summary>
	public override AnalyticsParameterData[] LogCreatureLevelUpEvent(BirdData dogData, int food = 0)
	{
		return Send(s => s.LogCreatureLevelUpEvent(dogData, food));
	}

	public override AnalyticsParameterData[] LogEventCreatureCoinCollect(BirdData creatureData, int value)
	{
		return Send(s => s.LogEventCreatureCoinCollect(creatureData, value));
	}

	public override AnalyticsParameterData[] LogEventRoomCoinClaim(int roomIndex, int value)
	{
		return Send(s => s.LogEventRoomCoinClaim(roomIndex, value));
	}

	public override AnalyticsParameterData[] LogEventBuyNewRoom(int roomNumber, int coinSpent)
	{
		return Send(s => s.LogEventBuyNewRoom(roomNumber, coinSpent));
	}

	public override AnalyticsParameterData[] LogEventUpgradeRoom(int roomIndex, int upgradePrice, int newLevel, string priceType)
	{
		return Send(s => s.LogEventUpgradeRoom(roomIndex, upgradePrice, newLevel, priceType));
	}

	public override AnalyticsParameterData[] LogEventCreatureNurture(BirdData creatureData, int value)
	{
		return Send(s => s.LogEventCreatureNurture(creatureData, value));
	}

	public override AnalyticsParameterData[] LogCreatureMoveEvent(BirdData dogData, int moveFrom, int moveTo)
	{
		return Send(s => s.LogCreatureMoveEvent(dogData, moveFrom, moveTo));
	}

	public override AnalyticsParameterData[] LogItemMoveEvent(string itemId, string itemName, int moveFrom, int moveTo)
	{
		return Send(s => s.LogItemMoveEvent(itemId, itemName, moveFrom, moveTo));
	}

	public override AnalyticsParameterData[] LogEventCloseUpByEventName(string eventName, string type)
	{
		return Send(s => s.LogEventCloseUpByEventName(eventName, type));
	}

	public override AnalyticsParameterData[] LogEventCloseUpPlayMode(int dogId)
	{
		return Send(s => s.LogEventCloseUpPlayMode(dogId));
	}

	public override AnalyticsParameterData[] LogEventHappyDog()
	{
		return Send(s => s.LogEventHappyDog());
	}

	public override AnalyticsParameterData[] LogSpeedUpEvent(string eventName, int diamondSpent, long time)
	{
		return Send(s => s.LogSpeedUpEvent(eventName, diamondSpent, time));
	}

	public override AnalyticsParameterData[] LogEventFoodOrder(UserFoodContractData userFoodContractData, int updatePrice)
	{
		return Send(s => s.LogEventFoodOrder(userFoodContractData, updatePrice));
	}

	public override AnalyticsParameterData[] LogEventUpgradeOven(FoodContractData foodContractData)
	{
		return Send(s => s.LogEventUpgradeOven(foodContractData));
	}

	public override AnalyticsParameterData[] LogStoryQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
	{
		return Send(s => s.LogStoryQuestStartEvent(questData, currentIndex, successProcent));
	}

	/// <summary>
	/// rewardList is handed to each sender as the same list reference, so a change one sender makes
	/// to it is seen by the senders after it.
	/// </summary>
	public override AnalyticsParameterData[] LogStoryQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
	{
		return Send(s => s.LogStoryQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent));
	}

	public override AnalyticsParameterData[] LogDailyQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
	{
		return Send(s => s.LogDailyQuestStartEvent(questData, currentIndex, successProcent));
	}

	public override AnalyticsParameterData[] LogDailyQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
	{
		return Send(s => s.LogDailyQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent));
	}

	public override AnalyticsParameterData[] LogTutorialStep(int step, TutorialStep tutorialStep)
	{
		return Send(s => s.LogTutorialStep(step, tutorialStep));
	}

	public override AnalyticsParameterData[] LogTutorialFinished()
	{
		return Send(s => s.LogTutorialFinished());
	}

	public override AnalyticsParameterData[] LogEventSignUp(string eventName, string type)
	{
		return Send(s => s.LogEventSignUp(eventName, type));
	}

	public override AnalyticsParameterData[] LogEventPackBuy(ChestData chestData, List<RewardData> rewardList)
	{
		return Send(s => s.LogEventPackBuy(chestData, rewardList));
	}

	public override AnalyticsParameterData[] LogEventCreatureUnlocked(int cardId)
	{
		return Send(s => s.LogEventCreatureUnlocked(cardId));
	}

	public override AnalyticsParameterData[] LogEventSpecialOfferPopUpDialog(string eventName, string type, string offerId)
	{
		return Send(s => s.LogEventSpecialOfferPopUpDialog(eventName, type, offerId));
	}

	/// <summary>
	/// The oven's double-food offer: doublesFood says whether the food was doubled ("Yes"/"No").
	/// </summary>
	public AnalyticsParameterData[] LogEventDoubleFoodAfterAd(string doublesFood, int foodCount)
	{
		// Not an override: it supplies the event name itself, the EVENT_DOUBLE_FOOD_AFTER_AD
		// constant, and passes the caller's two values after it.
		return Send(s => s.LogEventDoubleFoodAfterAd(EVENT_DOUBLE_FOOD_AFTER_AD, doublesFood, foodCount));
	}

	public override AnalyticsParameterData[] LogCreaturesBreedEvent(BirdData dogData1, BirdData dogData2, string breedPlace, string childGeneId)
	{
		return Send(s => s.LogCreaturesBreedEvent(dogData1, dogData2, breedPlace, childGeneId));
	}
}
