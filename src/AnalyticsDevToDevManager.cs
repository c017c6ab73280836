/*
 * Forwards the game's analytics events to the DevToDev SDK, on top of AnalyticsBaseManager. Most
 * Log* overrides call the base method to build an AnalyticsParameterData array, send it as a
 * DevToDev custom event through CreateDevToDevParametrs, and return that array. Economic events
 * also report in-app purchases priced in game currencies, or currency accruals.
 * InitBaseParamsAndMerge builds the shared player-state parameters and refreshes the inherited
 * userData field that SetUserProperties reads. Quest steps are reported as DevToDev progression
 * start and end events that share a generated name, and most methods catch and log their own
 * exceptions so analytics failures don't reach game code.
 */
using System.Collections.Generic;
using data;
using manager;
using UnityEngine;
using DevToDev;
using util;
using Firebase.Analytics;

/// <summary>
/// Event-name constants such as EVENT_OVEN_ORDER, the categorys lookup, userData and
/// eventParametrsComparator come from AnalyticsBaseManager; this class adds the DevToDev calls
/// around the base results.
/// </summary>
public class AnalyticsDevToDevManager : AnalyticsBaseManager
{
	#region some variables
	// ids from devtodev website
	private static readonly string androidAppId = "ANDROID_APP_ID_PLACEHOLDER";
	private static readonly string androidAppSecret = "ANDROID_APP_SECRET_PLACEHOLDER";

	private static readonly string iosAppId = "IOS_APP_ID_PLACEHOLDER";
	private static readonly string iosAppSecret = "IOS_APP_SECRET_PLACEHOLDER";
	#endregion

	#region unity default trigger functions
	
	private void Start()
	{

	}
	
	private void Update()
	{
	}
	
	#endregion

	/// <summary>
	/// Base initialization runs before the DevToDev setup in InitDevToDevForCurrentOS.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		InitDevToDevForCurrentOS();
	}

	/// <summary>
	/// Returns the player-state parameters followed by secondParrams. If userData or
	/// GameScene.instance is missing, it returns secondParrams as given, or an empty array when
	/// that is null. Any exception, for example from categorys[eventName] or GetUserCurCage(), is
	/// logged and yields an empty array, so callers never get null from here.
	/// </summary>
	public override AnalyticsParameterData[] InitBaseParamsAndMerge(string eventName, float paramValue, AnalyticsParameterData[] secondParrams = null)
	{
		try{
			// Refreshes the shared userData field on every call; SetUserProperties and other
			// overrides read this field afterwards.
			userData = DataManager.GetInstanse().userData;
			if (userData != null && GameScene.instance != null)
			{
				int goalCount = 0;
				
				// Holds 12 entries in three priority tiers. CreateDevToDevParametrs sorts with
				// eventParametrsComparator before it keeps ten entries, so the priority set here
				// can decide which entries are sent.
				AnalyticsParameterData[] firstParrams = 
				{ 
					new AnalyticsParameterData("user_id", userData.id, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData(FirebaseAnalytics.ParameterLevel, userData.level, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData(FirebaseAnalytics.ParameterValue, paramValue, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData("diamond_balance", userData.feather, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData("bone_balance", userData.bone, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData("money_balance", userData.coin, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData("food_balance", userData.food, AnalyticsParameterData.FIRST_PRIORITY),
					new AnalyticsParameterData("exp_value", (float)userData.experience, AnalyticsParameterData.FIRST_PRIORITY),
					
					new AnalyticsParameterData("category", categorys[eventName], AnalyticsParameterData.SECOND_PRIORITY),
					
					new AnalyticsParameterData("current_goal_count", goalCount, AnalyticsParameterData.THIRD_PRIORITY),
					new AnalyticsParameterData("current_cage_id", DataManager.GetInstanse().GetUserCurCage().cageId, AnalyticsParameterData.THIRD_PRIORITY),
					new AnalyticsParameterData("current_cage_index", DataManager.GetInstanse().GetUserCurCage().index, AnalyticsParameterData.THIRD_PRIORITY)
				};
				// The player-state entries come first. For example, 12 base entries plus 3 extra
				// give a 15-entry array with the extras at indices 12 to 14. An empty
				// secondParrams returns firstParrams unchanged.
				if (secondParrams != null && secondParrams.Length > 0)
				{
					AnalyticsParameterData[] totalParams =
						new AnalyticsParameterData[firstParrams.Length + secondParrams.Length];
					System.Array.Copy(firstParrams, totalParams, firstParrams.Length);
					System.Array.Copy(secondParrams, 0, totalParams, firstParrams.Length, secondParrams.Length);
					return totalParams;
				}
				
				return firstParrams;
			}

			// Without player state, only the caller's own parameters are returned. An empty
			// secondParrams comes back as the same empty array.
			if (secondParrams != null)
			{
				return secondParrams;
			}

			AnalyticsParameterData[] data = new AnalyticsParameterData[0];
			return data;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		// Reached only after an exception, because every path inside the try returns.
		AnalyticsParameterData[] resultData = new AnalyticsParameterData[0];
		return resultData;
	}

	/// <summary>
	/// Pushes the user's identity and attributes to DevToDev.ActiveUser after the base properties
	/// are set. It depends on the userData field set earlier by InitBaseParamsAndMerge. If userData
	/// or gender is null, the exception stops the remaining assignments and is only logged.
	/// </summary>
	public override void SetUserProperties()
	{
		try
		{
			base.SetUserProperties();
			// The user id is set before the level and profile fields, so those fields are recorded
			// against this id.
			DevToDev.Analytics.UserId = userData.id;
			// Текущий уровень пользователя
			DevToDev.Analytics.CurrentLevel(userData.level);
			// Базовая информация о активном пользователе
			DevToDev.Analytics.ActiveUser.Name = userData.firstName;
			DevToDev.Analytics.ActiveUser.Age = userData.age;
			DevToDev.Analytics.ActiveUser.Cheater = userData.isCheater;

			// The match is exact and case-sensitive, so "Female" or an empty string maps to
			// Gender.Unknown.
			if (userData.gender.Equals("female"))
			{
				DevToDev.Analytics.ActiveUser.Gender = DevToDev.Gender.Female;
			}
			else if (userData.gender.Equals("male"))
			{
				DevToDev.Analytics.ActiveUser.Gender = DevToDev.Gender.Male;
			}
			else
			{
				DevToDev.Analytics.ActiveUser.Gender = DevToDev.Gender.Unknown;
			}

			// Extra user fields are sent as string key/value pairs. isPayingUser goes through
			// ToString().
			DevToDev.Analytics.ActiveUser.SetUserData("market", UtilConstants.CONFIG_VERSION);
			DevToDev.Analytics.ActiveUser.SetUserData("paying_user", userData.isPayingUser.ToString());
			DevToDev.Analytics.ActiveUser.SetUserData("registration_date", userData.registrationDate);
			DevToDev.Analytics.ApplicationVersion = UtilConstants.APP_VERSION;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
	}

	/// <summary>
	/// Reports a DevToDev currency accrual for each currency-like reward and returns an empty
	/// array; the parameters list is never filled. An exception part-way through, such as a reward
	/// with a null valueObject, skips the remaining rewards.
	/// </summary>
	protected override AnalyticsParameterData[] CreateRewardsParams(List<RewardData> rewardList)
	{
		List<AnalyticsParameterData> parameters = new List<AnalyticsParameterData>();

		try
		{
			for (int i = 0; i < rewardList.Count; i++)
			{
				// Item and creature rewards are not currencies, so only the other types, such as
				// coins or food, are reported as accruals.
				if (!rewardList[i].type.Equals(RewardManager.TYPE_ITEM)
				    && !rewardList[i].type.Equals(RewardManager.TYPE_CREATURE))
				{
					// The global ChestManager.CHEST_BOUGHT flag decides whether every reward in
					// the list counts as Purchased or as Earned.
					if (ChestManager.CHEST_BOUGHT)
					{
						DevToDev.Analytics.CurrencyAccrual(rewardList[i].valueObject.count, rewardList[i].type,DevToDev.AccrualType.Purchased);
					}
					else
					{
						DevToDev.Analytics.CurrencyAccrual(rewardList[i].valueObject.count, rewardList[i].type,DevToDev.AccrualType.Earned);	
					}
					
				}
			}
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}

		return parameters.ToArray();
	}


	/// <summary>
	/// Converts parameters into DevToDev CustomEventParams, keeping at most ten. If the array is
	/// null, Array.Sort throws and an empty CustomEventParams is returned. A failure mid-loop
	/// returns the entries added so far.
	/// </summary>
	public CustomEventParams CreateDevToDevParametrs(AnalyticsParameterData[] eventParametrs)
	{
		CustomEventParams eventParams = new CustomEventParams();
		try{
			// Sorts the caller's array in place, so every Log* method that passes baseParams
			// returns it in comparator order.
			System.Array.Sort(eventParametrs, eventParametrsComparator);
			// A custom event here carries at most ten parameters.
			int maxCountParams = 10;
			int i = 0;
			for (int j = 0; j < eventParametrs.Length; j++)
			{
				if(i >= maxCountParams)
				{
					break;
				}

				// Any name containing "reward" is skipped and does not count toward the ten. For
				// example, with 14 sorted entries of which two in the first twelve contain
				// "reward", the first twelve yield the ten that are sent and the last two are
				// dropped.
				if (eventParametrs[j].parameterName.Contains("reward"))
				{
					continue;
				}
				
				// Only kept entries raise the counter, which the check at the top of the loop
				// compares against maxCountParams.
				i++;
				eventParams.AddParam(eventParametrs[j].parameterName,eventParametrs[j].parameterValue);
			}
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		
		return eventParams;
	}


	/// <summary>
	/// This override and most below it follow one pattern: build the parameters in the base method,
	/// send them as a DevToDev custom event under the same event name, and return them. If the base
	/// call throws, the result is null.
	/// </summary>
	public override AnalyticsParameterData[] LogEventSpecialOfferPopUpDialog(string eventName, string type, string offerId)
	{
		AnalyticsParameterData[] baseParams = null;
		try{
			baseParams = base.LogEventSpecialOfferPopUpDialog(eventName, type, offerId);
			// CreateDevToDevParametrs runs before CustomEvent and sorts baseParams in place, so
			// the array returned is the sorted one.
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("M=====Analytycs catched expetion " + ex.StackTrace);
		} 
		return baseParams;
	}
	
	public override AnalyticsParameterData[] LogEventDoubleFoodAfterAd(string eventName, string doublesFood, int foodCount)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventDoubleFoodAfterAd(eventName, doublesFood, foodCount);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("M=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	public override AnalyticsParameterData[] LogEventShareForFriends(string eventName)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventShareForFriends(eventName);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	public override AnalyticsParameterData[] LogEventCompleteShareForFriends(string eventName)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCompleteShareForFriends(eventName);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}	

	/// <summary>
	/// Sent under the fixed EVENT_BUY_SPECIAL_OFFER name, since this method takes no event name
	/// argument.
	/// </summary>
	protected override AnalyticsParameterData[] LogSpecialOfferBuy()
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogSpecialOfferBuy();
			DevToDev.Analytics.CustomEvent(EVENT_BUY_SPECIAL_OFFER, CreateDevToDevParametrs(baseParams));
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Only builds the base parameters; nothing is sent to DevToDev for dialog actions.
	/// </summary>
	public override AnalyticsParameterData[] LogEventForDialog(string dialogName, string actionName)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventForDialog(dialogName, actionName);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Sends the custom event, then records the order as an in-game purchase paid in coins, then
	/// accrues the food bought.
	/// </summary>
	public override AnalyticsParameterData[] LogEventFoodOrder(UserFoodContractData userFoodContractData, int updatePrice)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventFoodOrder(userFoodContractData, updatePrice);
			
			DevToDev.Analytics.CustomEvent(EVENT_OVEN_ORDER, CreateDevToDevParametrs(baseParams));
			
			int quantity = 1;
			string paymentSystem = "Coin";      
			
			// The contract id is the item name and the event name is the item type. One unit is
			// bought for updatePrice coins.
			DevToDev.Analytics.InAppPurchase(userFoodContractData.id.ToString(), EVENT_OVEN_ORDER, quantity, updatePrice, paymentSystem);
			// The accrued food amount is read from FoodDelivery.instance's current contract, not
			// from the userFoodContractData argument. If either is null, the exception is logged
			// after the custom event and the purchase have already been sent.
			DevToDev.Analytics.CurrencyAccrual(FoodDelivery.instance.currentContractData.food, "Food", AccrualType.Purchased);
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	

	
	/// <summary>
	/// Claiming produced food is recorded as a custom event plus a Purchased accrual of the
	/// produced amount.
	/// </summary>
	public override AnalyticsParameterData[] LogEventClaimOven(UserFoodContractData userFoodContractData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventClaimOven(userFoodContractData);
			DevToDev.Analytics.CustomEvent(EVENT_CLAIM_FOOD, CreateDevToDevParametrs(baseParams));

			int quantity = 1;
			string paymentSystem = "Food"; 
			// producedFood is cast to int before it is reported.
			DevToDev.Analytics.CurrencyAccrual((int)userFoodContractData.producedFood, 	paymentSystem,	AccrualType.Purchased);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventPickDog(CardData cardData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventPickDog(cardData);
			DevToDev.Analytics.CustomEvent(EVENT_PICK_DOG, CreateDevToDevParametrs(baseParams));
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// An oven upgrade is logged as a custom event and as a one-unit coin purchase costing
	/// upgradeCost.
	/// </summary>
	public override AnalyticsParameterData[] LogEventUpgradeOven(FoodContractData foodContractData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventUpgradeOven(foodContractData);
			DevToDev.Analytics.CustomEvent(EVENT_OVEN_UPGRADE, CreateDevToDevParametrs(baseParams));
			int quantity = 1;
			string paymentSystem = "Coin";      
			
			// The item name is the contract id turned into a string.
			DevToDev.Analytics.InAppPurchase(foodContractData.id.ToString(), EVENT_OVEN_UPGRADE, quantity, foodContractData.upgradeCost, paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// A room upgrade becomes a custom event and a coin purchase of upgradePrice. The priceType
	/// argument reaches the base method but not the purchase, which always says "Coin".
	/// </summary>
	public override AnalyticsParameterData[] LogEventUpgradeRoom(int roomIndex, int upgradePrice, int newLevel, string priceType)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventUpgradeRoom(roomIndex, upgradePrice, newLevel, priceType);
			DevToDev.Analytics.CustomEvent(EVENT_UPGRADE_ROOM, CreateDevToDevParametrs(baseParams));
			int quantity = 1;

			string paymentSystem = "Coin";

			// The item name is built from the room index; for example, roomIndex 2 gives "room_2".
			DevToDev.Analytics.InAppPurchase("room_"+roomIndex, EVENT_UPGRADE_ROOM, quantity, upgradePrice, paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Records a real-money payment: the custom event first, then DevToDev RealPayment with the
	/// transaction id, amount, SKU and ISO currency code. The market argument is used only by the
	/// base method.
	/// </summary>
	public override AnalyticsParameterData[] LogEventPayment(string eventName, string transactionID, float moneySpent, string sku, string isoCurrencyCode, string market)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventPayment(eventName, transactionID, moneySpent, sku, isoCurrencyCode, market);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			DevToDev.Analytics.RealPayment(transactionID, moneySpent, sku, isoCurrencyCode);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		} 
		return baseParams;
	}

	/// <summary>
	/// No custom event is sent. A purchase is reported only while ChestManager.CHEST_BOUGHT is set,
	/// using the chest id, the chest's own currency, and its price cast to int.
	/// </summary>
	public override AnalyticsParameterData[] LogEventPackBuy(ChestData chestData, List<RewardData> rewardList)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams =  base.LogEventPackBuy(chestData, rewardList);
			int quantity = 1;
			
			if (ChestManager.CHEST_BOUGHT)
			{
				DevToDev.Analytics.InAppPurchase(chestData.id.ToString(), EVENT_PACK_BUY, quantity, (int)chestData.price, chestData.priceCurrency);
			}
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Builds the parameters itself instead of calling the base method, with coinSpent as the
	/// value. Only the coin purchase, named "room_" plus the room number, is sent to DevToDev.
	/// </summary>
	public override AnalyticsParameterData[] LogEventBuyNewRoom(int roomNumber,int coinSpent)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			string eventNameGen = EVENT_BUY_NEW_ROOM;
			baseParams = InitBaseParamsAndMerge(EVENT_BUY_NEW_ROOM, coinSpent);
			
			int quantity = 1;
			string paymentSystem = "Coin";      
			
			DevToDev.Analytics.InAppPurchase("room_" + roomNumber, EVENT_BUY_NEW_ROOM, quantity, 	coinSpent, paymentSystem);
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
		
	}
	
	public override AnalyticsParameterData[] LogEventAboutFriend(string eventName, string userId, int friendCount)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventAboutFriend(eventName, userId, friendCount);
			
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogGiftEvent(string eventName, GiftData giftData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogGiftEvent(eventName, giftData);
			
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Sends goal completion with an extra goal_id parameter placed before the base parameters.
	/// </summary>
	public override AnalyticsParameterData[] LogGoalEvent(GoalData goalData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogGoalEvent(goalData);
			// goal_id is FIRST_PRIORITY and sits at index 0, so it competes with the base entries
			// for the ten slots after sorting.
			AnalyticsParameterData[] goalParams =
			{
				new AnalyticsParameterData("goal_id", (float)goalData.Id, AnalyticsParameterData.FIRST_PRIORITY)
			};
			
			// If the base method returned null, the Length read throws; the exception is logged
			// and null is returned without sending an event.
			AnalyticsParameterData[] totalParams =
				new AnalyticsParameterData[goalParams.Length + baseParams.Length];
			System.Array.Copy(goalParams, totalParams, goalParams.Length);
			System.Array.Copy(baseParams, 0, totalParams, goalParams.Length, baseParams.Length);

			DevToDev.Analytics.CustomEvent(EVENT_COMPLETE_GOAL, CreateDevToDevParametrs(totalParams));
			
			// The returned array is the base one without goal_id; goal_id goes only to DevToDev.
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogDailyQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogDailyQuestCompleteEvent(questData, currentIndex, rewardList, rewardStatus, successProcent);
			
			DevToDev.Analytics.CustomEvent(EVENT_DAILY_QUEST_COMPLETE, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;

	}

	/// <summary>
	/// Starting a daily quest is logged as a custom event and a one-unit coin purchase. The quest
	/// title is the item name and questPrice is the cost.
	/// </summary>
	public override AnalyticsParameterData[] LogDailyQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogDailyQuestStartEvent(questData, currentIndex, successProcent);
			DevToDev.Analytics.CustomEvent(EVENT_DAILY_QUEST_START, CreateDevToDevParametrs(baseParams));
			int quantity = 1;
			string paymentSystem = "Coin";   
			
			DevToDev.Analytics.InAppPurchase(questData.Title, EVENT_DAILY_QUEST_START, quantity, 	questData.questPrice,paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;

	}

	/// <summary>
	/// The base call sits outside the try, so an exception from it reaches the caller instead of
	/// being logged here.
	/// </summary>
	public override AnalyticsParameterData[] LogStoryQuestCompleteEvent(QuestData questData, int currentIndex, List<RewardData> rewardList, string rewardStatus, int successProcent)
	{
		AnalyticsParameterData[] baseParams = base.LogStoryQuestCompleteEvent(questData, currentIndex, rewardList,
			rewardStatus, successProcent);
		try
		{
			// chapter_id is prepended for DevToDev only; the returned array doesn't contain it.
			AnalyticsParameterData[] chapterIdAnalyticsProperty =
			{
				new AnalyticsParameterData("chapter_id", questData.chapterId, AnalyticsParameterData.FIRST_PRIORITY)
			};
			
			AnalyticsParameterData[] totalParams =
				new AnalyticsParameterData[chapterIdAnalyticsProperty.Length + baseParams.Length];
			System.Array.Copy(chapterIdAnalyticsProperty, totalParams, chapterIdAnalyticsProperty.Length);
			System.Array.Copy(baseParams, 0, totalParams, chapterIdAnalyticsProperty.Length, baseParams.Length);

			DevToDev.Analytics.CustomEvent(EVENT_STORY_QUEST_COMPLETE, CreateDevToDevParametrs(totalParams));
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;

	}

	/// <summary>
	/// As with story quest completion, the base call is outside the try. chapter_id goes only into
	/// the DevToDev event, followed by a coin purchase of questPrice named after the quest title.
	/// </summary>
	public override AnalyticsParameterData[] LogStoryQuestStartEvent(QuestData questData, int currentIndex, int successProcent)
	{
		AnalyticsParameterData[] baseParams = base.LogStoryQuestStartEvent(questData, currentIndex, successProcent);
		try
		{
			AnalyticsParameterData[] chapterIdAnalyticsProperty =
			{
				new AnalyticsParameterData("chapter_id", questData.chapterId, AnalyticsParameterData.FIRST_PRIORITY)
			};
			
			AnalyticsParameterData[] totalParams =
				new AnalyticsParameterData[chapterIdAnalyticsProperty.Length + baseParams.Length];
			System.Array.Copy(chapterIdAnalyticsProperty, totalParams, chapterIdAnalyticsProperty.Length);
			System.Array.Copy(baseParams, 0, totalParams, chapterIdAnalyticsProperty.Length, baseParams.Length);
			
			DevToDev.Analytics.CustomEvent(EVENT_STORY_QUEST_START, CreateDevToDevParametrs(totalParams));
			
			int quantity = 1;
			string paymentSystem = "Coin";      
			
			DevToDev.Analytics.InAppPurchase(questData.Title, EVENT_STORY_QUEST_START, quantity, 	questData.questPrice, paymentSystem);

			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Opens a DevToDev progression event for one quest step. It has no try block, so a null
	/// questData throws to the caller. LogEventProgressionEnd must build the same name for DevToDev
	/// to pair the two events.
	/// </summary>
	public override void LogEventProgressionStart(QuestData questData, int index)
	{
		LocationEventParams locEventParams = new LocationEventParams();
		// Difficulty is always sent as 1.
		locEventParams.SetDifficulty(1);
		
		// For example, chapterId 3 and index 2 give "quest step 3_2".
		string name = "quest step "  +  questData.chapterId + "_" + index; // наименование текущего квеста
		DevToDev.Analytics.StartProgressionEvent( name, locEventParams); //  locEventParams: Дополнительная информация о событии
	}

	/// <summary>
	/// Closes the progression event for a quest step with its duration, success flag, spending and
	/// earnings. It has no try block, so a null reward list or an unknown chest id throws to the
	/// caller.
	/// </summary>
	public override void LogEventProgressionEnd(QuestData questData, bool success, int currentIndex)
	{
		LocationEventParams locationEventParams = new LocationEventParams();
		// The duration excludes the time skipped by a speed-up; for example, Duration 600 and
		// durationBeforeSpeedUp 200 give 400.
		locationEventParams.SetDuration(questData.Duration - questData.durationBeforeSpeedUp);// продолжительность события в секундах
		// true - если квест завершен, false - если нет
		locationEventParams.SetSuccessfulCompletion(success); // значение True, если событие завершается успешно
		
		Dictionary<string, int> spentObjects = new Dictionary<string, int>();
		spentObjects.Add("Coin",questData.questPrice);
		// Diamonds are counted only when time was skipped; the price comes from the remaining time
		// through Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime.
		if (questData.durationBeforeSpeedUp > 0)
		{
			int speedUpPriceInFeather = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(questData.durationBeforeSpeedUp);

			spentObjects.Add("Diamond", speedUpPriceInFeather);
		}
		locationEventParams.SetSpent(spentObjects);
		Dictionary<string, int> earnedObjects = new Dictionary<string, int>();
		List<RewardData> rewardData;
		// The success flag decides which reward list is reported as earned.
		if (success)
		{
			rewardData = questData.successRewards;
		}
		else
		{
			rewardData = questData.failureRewards;
		}
		
		// A type can appear twice, with two rewards of one type or a chest that yields a type
		// already added; its amounts are then summed.
		for (int i = 0; i < rewardData.Count; i++)
		{
			if (rewardData[i].type.Equals(RewardManager.TYPE_CHEST))
			{
				// Chest rewards are counted by what the chest holds, looked up by id, not as a
				// chest.
				ChestData chestData = manager.ChestManager.GetInstance().GetChestDataById((int) rewardData[i].valueObject.id);
				for (int j = 0; j < chestData.rewardList.Count; j++)
				{
					// For example, a Coin reward of 50 and a chest holding Coin 20 and Food 10
					// give Coin 70 and Food 10.
					earnedObjects[chestData.rewardList[j].type] = (earnedObjects.ContainsKey(chestData.rewardList[j].type) ? earnedObjects[chestData.rewardList[j].type] : 0) + chestData.rewardList[j].valueObject.count;
				}
			}
			else
			{
				earnedObjects[rewardData[i].type] = (earnedObjects.ContainsKey(rewardData[i].type) ? earnedObjects[rewardData[i].type] : 0) + rewardData[i].valueObject.count;
			}
		}
		
		locationEventParams.SetEarned(earnedObjects);
		
		// Must match the name built in LogEventProgressionStart, with currentIndex as the step
		// index.
		string name = "quest step " + questData.chapterId+"_" + currentIndex;  // имя текущего квеста
		DevToDev.Analytics.EndProgressionEvent( name, locationEventParams);

	}

	/// <summary>
	/// Builds base parameters with value 0 and reports a DevToDev level-up with the current level
	/// and a snapshot of every balance.
	/// </summary>
	public override AnalyticsParameterData[] LogUserLevelUp()
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = InitBaseParamsAndMerge(EVENT_LEVEL_UP, 0);
			// Each key is added once to a new dictionary, so Add can't hit a duplicate key.
			// experience is cast to int.
			Dictionary<string, int> dataCost = new Dictionary<string, int>();
			dataCost.Add("Diamond",DataManager.GetInstanse().userData.feather);
			dataCost.Add("Coin",DataManager.GetInstanse().userData.coin);
			dataCost.Add("Bone",DataManager.GetInstanse().userData.bone);
			dataCost.Add("Food",DataManager.GetInstanse().userData.food);
			dataCost.Add("Exp",(int)DataManager.GetInstanse().userData.experience);
			
			DevToDev.Analytics.LevelUp(DataManager.GetInstanse().userData.level,dataCost);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Reports a theme purchase as a DevToDev in-app purchase, with its currency chosen from the
	/// item's prices; no custom event is sent.
	/// </summary>
	public override AnalyticsParameterData[] LogThemeBuyEvent(ShopItemData shopItemData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			string paymentSystem;
			int  quantity;
			// A feather price of 0 means the theme costs coins. For example, BuyPriceFeather 0 and
			// Price 500 give Coin 500, while BuyPriceFeather 5 gives Diamond 5 whatever Price
			// holds.
			if(shopItemData.BuyPriceFeather == 0)
			{
				paymentSystem = "Coin";
				quantity = shopItemData.Price;
			}
			else
			{
				paymentSystem = "Diamond";
				quantity = shopItemData.BuyPriceFeather;
			}
			
			baseParams = base.LogThemeBuyEvent(shopItemData);
			int amount = 1;    // Приобретенное количество
			// quantity holds the price and amount holds the count of one.
			DevToDev.Analytics.InAppPurchase(shopItemData.Name, EVENT_THEME_BUY, amount, quantity, paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	/// <summary>
	/// Same currency choice as LogThemeBuyEvent, using the item's buy prices.
	/// </summary>
	public override AnalyticsParameterData[] LogItemBuyEvent(ItemData itemData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			string paymentSystem;
			int  quantity;
			if(itemData.buyPriceFeather == 0)
			{
				paymentSystem = "Coin";
				quantity = itemData.price;
			}
			else
			{
				paymentSystem = "Diamond";
				quantity = itemData.buyPriceFeather;
			}
			
			
			baseParams = base.LogItemBuyEvent(itemData);
			int amount = 1;    // Приобретенное количество
			DevToDev.Analytics.InAppPurchase(itemData.name, EVENT_ITEM_BUY, amount, quantity, paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	/// <summary>
	/// Selling is reported as an Earned accrual of the sale price, not as a purchase.
	/// </summary>
	public override AnalyticsParameterData[] LogItemSellEvent(ItemData itemData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			string paymentSystem;
			int  quantity;
			// A sell price of 0 in feathers means the sale pays coins from sellPriceCoins;
			// otherwise it pays sellPriceFeather diamonds.
			if(itemData.sellPriceFeather == 0)
			{
				paymentSystem = "Coin";
				quantity = itemData.sellPriceCoins;
			}
			else
			{
				paymentSystem = "Diamond";
				quantity = itemData.sellPriceFeather;
			}

			int amount = 1;

			baseParams = base.LogItemSellEvent(itemData);
			DevToDev.Analytics.CurrencyAccrual(quantity,paymentSystem,DevToDev.AccrualType.Earned);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	public override AnalyticsParameterData[] LogItemMoveEvent(string itemId, string itemName, int moveFrom, int moveTo)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogItemMoveEvent(itemId, itemName, moveFrom, moveTo);
			
			DevToDev.Analytics.CustomEvent(EVENT_ITEM_MOVE, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Reports the tutorial step to DevToDev by the step data's id, not by the step argument.
	/// </summary>
	public override AnalyticsParameterData[] LogTutorialStep(int step, TutorialStep tutorialStep)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogTutorialStep(step, tutorialStep);
			DevToDev.Analytics.Tutorial(tutorialStep.stepData.id);
			// tutorial step id
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Marks the tutorial as finished with DevToDev's Finish state.
	/// </summary>
	public override AnalyticsParameterData[] LogTutorialFinished()
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogTutorialFinished();
			DevToDev.Analytics.Tutorial(DevToDev.TutorialState.Finish);
			// tutorial end
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Only builds the base parameters; nothing is sent to DevToDev when breeding ends.
	/// </summary>
	public override AnalyticsParameterData[] LogCreaturesBreedEventEnd(BirdData dogData1, BirdData dogData2, string breedPlace, string dogId, CardData cardData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{

			long endTime = dogData1.breedPeriod + dogData2.breedPeriod;

			baseParams = base.LogCreaturesBreedEventEnd(dogData1, dogData2, breedPlace, dogId, cardData);

			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogCreaturesBreedEvent(BirdData dogData1, BirdData dogData2, string breedPlace, string childGeneId)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogCreaturesBreedEvent(dogData1, dogData2, breedPlace,childGeneId);
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_BREED, CreateDevToDevParametrs(baseParams));

			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Nothing happens when food is 0 or less, and null is returned. Otherwise the base method is
	/// called with 0 and the food spent is reported as a one-unit purchase named "DogLevelUp" and
	/// paid in Food.
	/// </summary>
	public override AnalyticsParameterData[] LogCreatureLevelUpEvent(BirdData dogData, int food = 0)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			if (food > 0)
			{
				baseParams = base.LogCreatureLevelUpEvent(dogData, 0);
				string paymentSystem = "Food";      
				
				DevToDev.Analytics.InAppPurchase("DogLevelUp", EVENT_CREATURE_LEVEL_UP, 1, food, paymentSystem);
				// Food - количество потраченной пищи
			}
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogCreatureMoveEvent(BirdData dogData, int moveFrom, int moveTo)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogCreatureMoveEvent(dogData, moveFrom, moveTo);
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_MOVE, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// The sale is logged as a custom event plus an Earned accrual in whatever reward type the
	/// creature's sellReward has.
	/// </summary>
	public override AnalyticsParameterData[] LogCreatureSellEvent(BirdData creatureData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogCreatureSellEvent(creatureData);
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_SELL, CreateDevToDevParametrs(baseParams));
			DevToDev.Analytics.CurrencyAccrual(creatureData.sellReward.valueObject.count, creatureData.sellReward.type,DevToDev.AccrualType.Earned);
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Collected room coins go out as a custom event and an Earned coin accrual of value.
	/// </summary>
	public override AnalyticsParameterData[] LogEventRoomCoinClaim(int roomIndex, int value)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventRoomCoinClaim(roomIndex, value);
			DevToDev.Analytics.CustomEvent(EVENT_FROM_ROOM_COIN_COLLECT, CreateDevToDevParametrs(baseParams));

			string paymentSystem = "Coin"; 
			DevToDev.Analytics.CurrencyAccrual(value, 	paymentSystem,	AccrualType.Earned);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
		
	}

	public override AnalyticsParameterData[] LogEventCreatureCoinCollect(BirdData creatureData, int value)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCreatureCoinCollect(creatureData, value);
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_COIN_COLLECT, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventCreatureNurture(BirdData creatureData, int value)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCreatureNurture(creatureData, value);
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_NURTURE_END, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// respinCount is the purchase quantity and price the diamond cost, under the item name
	/// "Respine".
	/// </summary>
	public override AnalyticsParameterData[] LogEventRespin(int respinCount,int price)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventRespin(respinCount,price);
			DevToDev.Analytics.CustomEvent(EVENT_RESPIN, CreateDevToDevParametrs(baseParams));
			
			string paymentSystem = "Diamond";     
			
			DevToDev.Analytics.InAppPurchase("Respine", EVENT_RESPIN, respinCount, 	price,paymentSystem);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	public override AnalyticsParameterData[] LogEventCreatureUnlocked(int cardId)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCreatureUnlocked(cardId);
			
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_UNLOCKED, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventCreatureNurtureStart(BirdData creatureData)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCreatureNurtureStart(creatureData);
			
			DevToDev.Analytics.CustomEvent(EVENT_CREATURE_NURTURE_START, CreateDevToDevParametrs(baseParams));
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventCloseUpPlayMode(int dogId)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCloseUpPlayMode(dogId);
			DevToDev.Analytics.CustomEvent(EVENT_CLOSE_UP_PLAYMODE, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;

	}

	public override AnalyticsParameterData[] LogEventHappyDog()
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventHappyDog();
			DevToDev.Analytics.CustomEvent(EVENT_HAPPY_DOG, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventCloseUpByEventName(string eventName, string type)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventCloseUpByEventName(eventName, type);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// The card sale is recorded as an Earned accrual of sellPriceTokens in Bone.
	/// </summary>
	public override AnalyticsParameterData[] LogCardSellEvent(CardData cardData, int sellPriceTokens)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogCardSellEvent(cardData, sellPriceTokens);
			DevToDev.Analytics.CustomEvent(EVENT_CARD_SELL, CreateDevToDevParametrs(baseParams));
			int quantity = 1;
			string paymentSystem =  "Bone"; 
			DevToDev.Analytics.CurrencyAccrual(sellPriceTokens, paymentSystem,	AccrualType.Earned);

			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// A card purchase is reported three ways: a custom event, a Bone purchase of priceTokens named
	/// by the card id, and a Purchased accrual of one "Card". Any exception is logged and whatever
	/// baseParams holds is returned.
	/// </summary>
	public override AnalyticsParameterData[] LogCardBuyEvent(CardData cardData, int priceTokens)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{

			baseParams = base.LogCardBuyEvent(cardData, priceTokens);
			DevToDev.Analytics.CustomEvent(EVENT_CARD_BUY, CreateDevToDevParametrs(baseParams));
			
			int quantity = 1;
			string paymentSystem = "Bone";     
			
			DevToDev.Analytics.InAppPurchase(cardData.id.ToString(), EVENT_CARD_BUY, quantity, 	priceTokens,paymentSystem);
			DevToDev.Analytics.CurrencyAccrual(1,"Card",AccrualType.Purchased);
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// The speed-up is sent as a custom event, then as a diamond purchase whose type is
	/// categorys[eventName]. If that lookup throws, the custom event has already been sent.
	/// </summary>
	public override AnalyticsParameterData[] LogSpeedUpEvent(string eventName, int diamondSpent, long time)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogSpeedUpEvent(eventName, diamondSpent, time);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			
			int quantity = 1;
			string paymentSystem = "Diamond";
			DevToDev.Analytics.InAppPurchase(eventName, categorys[eventName], quantity, 	diamondSpent,paymentSystem);


			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	public override AnalyticsParameterData[] LogEventSignUp(string eventName, string type)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogEventSignUp(eventName, type);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Only builds the parameters, with value as the tracked value; no DevToDev event is sent.
	/// </summary>
	public override AnalyticsParameterData[] LogEventWithOneParameters(string eventName, int value)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = InitBaseParamsAndMerge(eventName, value);
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}

	/// <summary>
	/// Sends the shared player-state parameters alone, with value 0, under the given event name.
	/// </summary>
	public override AnalyticsParameterData[] LogBaseParrams(string eventName)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = InitBaseParamsAndMerge(eventName, 0);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}


	public override AnalyticsParameterData[] LogVideoAdComplete(Advert ad)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogVideoAdComplete(ad);
			DevToDev.Analytics.CustomEvent(EVENT_VIDEO_AD_COMPLETE, CreateDevToDevParametrs(baseParams));
			
			return baseParams;
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	/// <summary>
	/// The event name comes from the caller, so one method covers several cross-promotion events.
	/// </summary>
	public override AnalyticsParameterData[] LogCrossPromotionAdComplete(string eventName, AdData ad)
	{
		AnalyticsParameterData[] baseParams = null;
		try
		{
			baseParams = base.LogCrossPromotionAdComplete(eventName, ad);
			DevToDev.Analytics.CustomEvent(eventName, CreateDevToDevParametrs(baseParams));
		}catch(System.Exception ex)
		{
			Debug.Log("=====Analytycs catched expetion " + ex.StackTrace);
		}
		return baseParams;
	}
	
	/// <summary>
	/// The DevToDev SDK is initialized only outside debug builds, and with the Android id and
	/// secret.
	/// </summary>
	private void InitDevToDevForCurrentOS()
	{
		// Debug.isDebugBuild is true in the Unity editor and in development builds, so neither of
		// them initializes DevToDev.
		if (!Debug.isDebugBuild)
		{
			DevToDev.Analytics.Initialize(androidAppId, androidAppSecret);
		} 
	}
}
