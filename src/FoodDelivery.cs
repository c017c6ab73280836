/*
 * Runs the player's food oven, which makes food over time and can be upgraded. A contract is taken
 * from the config list and makes food over its duration, advancing on each contractTimer
 * completion. The player claims the whole units made, buys more production time, or upgrades to
 * the contract whose id is one higher. userFoodContractData is the same object as DataManager's
 * user record and holds the live state, while currentContractData is the config entry found by its
 * contractId. Orders, new contracts and upgrades are sent through HttpClientManager, and their
 * local effects are applied in success handlers run on the main thread. Init must run first,
 * because the timer, the handlers and the price methods read gameScene and the contract data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TMPro;
using util;
using manager;
using data;

public class FoodDelivery : MonoBehaviour {

	/// <summary>
	/// Set to false while an order request is pending, and set back to true by AddNewContractHandle
	/// or UpdateNewContractHandle.
	/// </summary>
	public bool userCanOrder = true;

	private GameScene gameScene;

	private Timer contractTimer;
	
	public FoodContractData currentContractData { get; set; }
	
	public UserFoodContractData userFoodContractData { get; set; }
	
	private readonly string ACTION_TYPE_CLAIM = "claim";

	private readonly string ACTION_TYPE_UPDATE = "update";

	private readonly string ACTION_TYPE_UPGRADE = "upgrade";

	private readonly string CURRENCY_TYPE_COIN = "coin";

	private readonly string CURRENCY_TYPE_DIMOND = "dimond";

	/// <summary>
	/// Armed by AgreeToNewContract so that the next tick that finds production at zero fires
	/// TutorialManager.FINISH_FOOD once, then disarmed.
	/// </summary>
	private bool canFireEvent;

	public static FoodDelivery instance;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {		
	}

	/// <summary>
	/// Keeps the first instance in the static field; any later one removes only this component, not
	/// its GameObject.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Destroy (this);
		}
	}

	/// <summary>
	/// Lets a later FoodDelivery register in Awake, which only assigns instance while it is null.
	/// </summary>
	public static void ClearInstance() {
		instance = null;
	}
	

	/// <summary>
	/// Fetches the scene and the user's contract record from DataManager. With no record, nothing
	/// else is set up, so the timer starts only once a contract exists, for example when
	/// AddNewContractHandle calls Init.
	/// </summary>
	public void Init() {
		if (gameScene == null) {
			gameScene = GameScene.instance;
		}

		userFoodContractData = DataManager.GetInstanse().userData.userFoodContractData;
		if (userFoodContractData != null) {			
			InitCurrentContractData();			
			
			// Each completion calls ContractTimerHandler, which moves the production and upgrade
			// countdowns down by one.
			contractTimer = new Timer(1f, true, true);
			contractTimer.completeTimerHandler += ContractTimerHandler;
			gameScene.AddUpdateable(contractTimer);
			// Schedules a local notification for when the remaining production time runs out.
			if (userFoodContractData != null && userFoodContractData.foodProduceRemainingTime > 0) {
				NotificationManager.instance.SendScheduleNotification (userFoodContractData.foodProduceRemainingTime, string.Empty, StringsConstants.food_making_completed_notification, NotificationManager.FOOD_MAKING_COMPLETED_NOTIFICCATION);
			}
		}
	}

	/// <summary>
	/// Linear search by id; if no config entry matches, currentContractData keeps its previous
	/// value.
	/// </summary>
	public void InitCurrentContractData() {
		List<FoodContractData> foodContracts = DataManager.GetInstanse().userData.configData.foodContracts;
		for (int i = 0; i < foodContracts.Count; i++) {
			if (foodContracts[i].id == userFoodContractData.contractId) {
				currentContractData = foodContracts[i];
				break;
			}
		}
	}

	/// <summary>
	/// The next contract is the config entry whose id is the current contractId plus one, wherever
	/// it sits in the list: contractId 3 looks for id 4. Null means the oven is at its last
	/// contract.
	/// </summary>
	public FoodContractData GetNextContractData() {
		List<FoodContractData> foodContracts = DataManager.GetInstanse().userData.configData.foodContracts;
		int nextContractIndex = 0;
		bool isNextContractExists = false;
		for (int i = 0; i < foodContracts.Count; i++) {
			if (foodContracts[i].id == userFoodContractData.contractId + 1) {
				nextContractIndex = i;
				isNextContractExists = true;
				break;
			}
		}

		if (isNextContractExists) {
			return foodContracts[nextContractIndex];
		}
	
		return null;
	}

	/// <summary>
	/// Same search as GetNextContractData, but it returns the list position; it returns 0 both when
	/// nothing matches and when the match is the first entry.
	/// </summary>
	public int GetNextContractDataIndex() {
		List<FoodContractData> foodContracts = DataManager.GetInstanse().userData.configData.foodContracts;
		int nextContractIndex = 0;		
		for (int i = 0; i < foodContracts.Count; i++) {
			if (foodContracts[i].id == userFoodContractData.contractId + 1) {
				nextContractIndex = i;
				break;
			}
		}
		
		return nextContractIndex;
	}

	/// <summary>
	/// Starts the user on the first config contract by storing a new record in DataManager and
	/// reading it back, so this field and the user data share one object.
	/// </summary>
	public void InitUserFoodContract() {
		currentContractData = DataManager.GetInstanse().userData.configData.foodContracts[0];		
		DataManager.GetInstanse().userData.userFoodContractData = new UserFoodContractData(currentContractData.id,
		                                                                                   GameConstants.ZERO,
		                                                                                   currentContractData.duration,
		                                                                                   currentContractData.id);
		userFoodContractData = DataManager.GetInstanse().userData.userFoodContractData;
	}

	/// <summary>
	/// Each tick with time left adds food divided by duration, so a full run yields the contract's
	/// food: food 120 over duration 60 adds 2 per tick.
	/// </summary>
	void ContractTimerHandler() {
		if (userFoodContractData.foodProduceRemainingTime > 0) {
			userFoodContractData.foodProduceRemainingTime--;
			userFoodContractData.producedFood += (float)currentContractData.food / (float)currentContractData.duration;
		} else {
			if (canFireEvent) {
				EventManager.TriggerEvent(TutorialManager.FINISH_FOOD);
				canFireEvent = false;
			}

			userFoodContractData.foodProduceRemainingTime = GameConstants.ZERO;
			userFoodContractData.producedFood = (float)Math.Round(userFoodContractData.producedFood);
		}

		// The upgrade countdown runs separately from production. While it is positive, the scene's
		// upgrade view is refreshed each tick; otherwise it is held at zero.
		if (userFoodContractData.upgradeRemainingTime > 0) {
			userFoodContractData.upgradeRemainingTime--;
			gameScene.InitFoodUpgradeDoneView();
		} else {
			userFoodContractData.upgradeRemainingTime = GameConstants.ZERO;
		}
	}


	/// <summary>
	/// Only sends the upgrade request; the contract switch happens in UpgradeFoodDeliveryHandle
	/// once the server succeeds. Nothing is sent when there is no next contract.
	/// </summary>
	public void UpgradeFoodDelivery() {
		FoodContractData nextFoodContractData = GetNextContractData();
		if (nextFoodContractData != null) {
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += UpgradeFoodDeliveryHandle;
			HttpClientManager.getInstance().UpdateFoodContract(userFoodContractData.id.ToString(),
			                                                   ACTION_TYPE_UPGRADE, 
			                                                   nextFoodContractData.id.ToString(), 
			                                                   requestObject);
		}
	}

	/// <summary>
	/// Compares the next contract's upgrade cost with the matching balance and, when it is enough,
	/// spends it at once through ActionManager as a negative amount. "coin" spends coins and
	/// "dimond" spends feathers; any other currency string returns false with no toast.
	/// </summary>
	bool CheckMoneyForUpgrade() {
		FoodContractData nextFoodContractData = GetNextContractData();
		bool hasTheMoney = false;
		if (nextFoodContractData != null) {
			if (nextFoodContractData.upgradeCurrency.Equals(CURRENCY_TYPE_COIN)) {
				if (nextFoodContractData.upgradeCost <= DataManager.GetInstanse ().userData.coin) {
					ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, 
					                                     -nextFoodContractData.upgradeCost, 
					                                     false);
					hasTheMoney = true;
				} else {
					Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
				}
			} else if (nextFoodContractData.upgradeCurrency.Equals(CURRENCY_TYPE_DIMOND)) {
				if (nextFoodContractData.upgradeCost <= DataManager.GetInstanse().userData.feather) {
					ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, -nextFoodContractData.upgradeCost, false);
					hasTheMoney = true;
				} else {
					Util.ShowToastMassage(StringsConstants.out_of_diamonds, Color.white, UtilConstants.TOAST_TIME);
				}
			}
		}

		return hasTheMoney;
	}

	/// <summary>
	/// Returns 0 when no next contract exists.
	/// </summary>
	public int GetUpGradePrice() {
		FoodContractData nextFoodContractData = GetNextContractData();
		if (nextFoodContractData != null) {
			return nextFoodContractData.upgradeCost;
		}
		return 0;
	}

	/// <summary>
	/// Pays out the whole units still in the oven, ends production and logs the contract being
	/// left. It then moves to the next contract and starts its upgrade countdown from upgradeTime,
	/// which the timer handler counts down. The notification is scheduled only when that countdown
	/// is positive.
	/// </summary>
	public void UpgradeFoodDeliveryHandle(object jsonObject) {
		gameScene.RunOnMainThread(() => {
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, (int) userFoodContractData.producedFood, false);
			GoalManager.getInstance().ClaimFoodFromOven((int)userFoodContractData.producedFood);
			userFoodContractData.producedFood = GameConstants.ZERO;
			userFoodContractData.foodProduceRemainingTime = 0;
			AnalyticsManager.instance.LogEventUpgradeOven(currentContractData);
			currentContractData = GetNextContractData();
			if (currentContractData != null) {
				userFoodContractData.contractId = currentContractData.id;
				userFoodContractData.upgradeRemainingTime = currentContractData.upgradeTime;
				GoalManager.getInstance().HandleGoal(54, GoalConstants.TARGET_VALUE_ZERO, currentContractData.level, string.Empty);
			}
			if (userFoodContractData.upgradeRemainingTime > 0) {
				NotificationManager.instance.SendScheduleNotification (userFoodContractData.upgradeRemainingTime, string.Empty, StringsConstants.oven_upgrade_completed_notification, NotificationManager.OVEN_UPGRADE_COMPLETED_NOTIFICCATION);
			}
		});
	}

	/// <summary>
	/// Buys another production run, but refuses while an upgrade is counting down. The
	/// GetUpdatePrice amount is taken before the request is sent, and userCanOrder stays false
	/// until a success handler runs. Without a contract record, the request creates one on the
	/// first config contract; otherwise it extends the existing one.
	/// </summary>
	public void AgreeToNewContract() {
		if (userFoodContractData != null && userFoodContractData.upgradeRemainingTime > 0) {
			return;
		}
		if (GetUpdatePrice() <= DataManager.GetInstanse().userData.coin) {
			userCanOrder = false;
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, -GetUpdatePrice(), false);
			canFireEvent = true;
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();

			if (userFoodContractData == null) {
				requestObject.onSuccess += AddNewContractHandle;
				HttpClientManager.getInstance().AddFoodContract(DataManager.GetInstanse().userData.configData.foodContracts[0].id.ToString(), requestObject);
			} else {
				// Orders are refused above while an upgrade is running, so no upgrade is running
				// here.
				if (userFoodContractData.upgradeRemainingTime == 0) {
					requestObject.onSuccess += UpdateNewContractHandle;
					HttpClientManager.getInstance().UpdateFoodContract(userFoodContractData.id.ToString(),
					                                                   ACTION_TYPE_UPDATE,
					                                                   string.Empty,
					                                                   requestObject);
				}
			}
		} else {
			Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
		}
	}

	/// <summary>
	/// After the server creates the contract, rebuilds the local record on the first config
	/// contract, then calls Init to load it and start the timer.
	/// </summary>
	public void AddNewContractHandle(object jsonObject) {
		gameScene.RunOnMainThread(() => {
			InitUserFoodContract();

			userCanOrder = true;

			if (currentContractData != null) {
				userFoodContractData.contractId = currentContractData.id;
				// InitUserFoodContract already sets the remaining time to duration, and this keeps
				// it at one duration, for example 60.
				userFoodContractData.foodProduceRemainingTime = currentContractData.duration;
				Init();
			}
		});
	}

	/// <summary>
	/// Extends production by one duration, so orders stack: 30 seconds left plus a 60-second
	/// contract gives 90. The price for goals and analytics is computed before this extension.
	/// </summary>
	void UpdateNewContractHandle(object jsonObject) {
		gameScene.RunOnMainThread(() => {
			userCanOrder = true;
			GoalManager.getInstance().SpendCoin(GetUpdatePrice());
			AnalyticsManager.instance.LogEventFoodOrder(userFoodContractData, GetUpdatePrice());
			userFoodContractData.foodProduceRemainingTime += currentContractData.duration;
		});
	}

	/// <summary>
	/// Without a contract record, the first config contract is returned.
	/// </summary>
	public FoodContractData GetCurrentContract() {
		if (userFoodContractData != null) {
			return currentContractData;
		}

		return DataManager.GetInstanse().userData.configData.foodContracts[0];
	}

	/// <summary>
	/// Counts how many whole durations are queued, wrapped by the size of the cost list, with 0
	/// raised to 1. With duration 60 and 4 costs, 130 seconds left gives 129/60 = 2, and 30 seconds
	/// left gives 0, returned as 1.
	/// </summary>
	public int GetCostIndex() {
		int costIndex = Math.Abs(userFoodContractData.foodProduceRemainingTime - 1) / currentContractData.duration % currentContractData.costs.Count;
		if (costIndex == 0) {
			costIndex = 1;
		}

		return costIndex;
	}

	/// <summary>
	/// The price rises with queued time: the index is one past the number of full durations already
	/// queued, wrapped by the list size and capped at the last cost. With duration 60 and 4 costs,
	/// 30 left gives costs[1], 130 left gives costs[3], and 200 left gives 199/60 = 3, capped at
	/// costs[3].
	/// </summary>
	public int GetUpdatePrice() {
		if (userFoodContractData != null && userFoodContractData.foodProduceRemainingTime != 0) {
			int costIndex = 0;
			int index = 0;
			List<FoodContractData> foodContracts = DataManager.GetInstanse().userData.configData.foodContracts;
			costIndex = Math.Abs(userFoodContractData.foodProduceRemainingTime - 1) / currentContractData.duration % currentContractData.costs.Count;
			if (costIndex + 1 >= currentContractData.costs.Count) {
				index = currentContractData.costs.Count - 1;
			} else {
				index = costIndex + 1;
			}

			return currentContractData.costs[index];
		}

		// Also used when userFoodContractData is null, in which case the first config contract is used.
		return GetCurrentContract().costs[0];
	}

	/// <summary>
	/// Gives the player the whole units and keeps the fraction in the oven, so 7.4 pays 7 and
	/// leaves 0.4. The local change is made before the claim request is sent.
	/// </summary>
	public void ClaimFood() {
		if (userFoodContractData != null && userFoodContractData.producedFood > 0) {
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, (int) userFoodContractData.producedFood, false);
			GoalManager.getInstance().ClaimFoodFromOven((int)userFoodContractData.producedFood);
			userFoodContractData.producedFood = userFoodContractData.producedFood - (int)userFoodContractData.producedFood;
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += ClaimFoodContractHandle;
			HttpClientManager.getInstance().UpdateFoodContract(userFoodContractData.id.ToString(),
			                                                   ACTION_TYPE_CLAIM, 
			                                                   string.Empty,
			                                                   requestObject);
			EventManager.TriggerEvent(TutorialManager.OVEN_CLAIMED);
		}
	}

	/// <summary>
	/// ClaimFood after a watched ad: the whole units made are paid out once more.
	/// </summary>
	public void ClaimDoubleFood() {
		if (userFoodContractData != null && userFoodContractData.producedFood > 0) {
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, (int) userFoodContractData.producedFood, false);
			ClaimFood();
		}
	}

	/// <summary>
	/// Only queues an empty action on the main thread, because ClaimFood already applied the claim
	/// locally.
	/// </summary>
	void ClaimFoodContractHandle(object jsonObject) {
		gameScene.RunOnMainThread(() => {
		});
	}

	/// <summary>
	/// An upgrade needs a next contract that differs from the current one, is unlocked at the
	/// player's level and is affordable; CheckMoneyForUpgrade takes the price. Food still in the
	/// oven is paid out first, and the upgrade request waits for the claim request to succeed; an
	/// empty oven upgrades at once.
	/// </summary>
	public void ClaimFoodForUpgrade() {
		FoodContractData nextFoodContractData = GetNextContractData();
		if (nextFoodContractData != null && !nextFoodContractData.Equals(currentContractData)) {
			if (nextFoodContractData.unlockLevel <= DataManager.GetInstanse().userData.level) {
				if (CheckMoneyForUpgrade()) {
					if (userFoodContractData != null && userFoodContractData.producedFood > 0) { 
						ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, (int) userFoodContractData.producedFood, false);
						GoalManager.getInstance().ClaimFoodFromOven((int)userFoodContractData.producedFood);
						// Ends the current production run along with the payout.
						userFoodContractData.foodProduceRemainingTime = 0;
						userFoodContractData.producedFood = GameConstants.ZERO;
						HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
						requestObject.onSuccess += ClaimFoodForUpgradeHandle;
						HttpClientManager.getInstance().UpdateFoodContract(userFoodContractData.id.ToString(),
							ACTION_TYPE_CLAIM, 
							string.Empty,
							requestObject);
					} else {
						UpgradeFoodDelivery();
					}
				} else {
					Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
				}
			} else {
				Util.ShowToastMassage(string.Format(StringsConstants.unlocks_at_level, nextFoodContractData.unlockLevel.ToString()), Color.white, UtilConstants.TOAST_TIME);
			}
		}
	}

	/// <summary>
	/// Second step of the claim-then-upgrade chain started in ClaimFoodForUpgrade.
	/// </summary>
	void ClaimFoodForUpgradeHandle(object jsonObject) {
		gameScene.RunOnMainThread(() => {
				UpgradeFoodDelivery();
		});
	}

	public int GetUpgradeRemainingTime() {
		if (userFoodContractData != null) {
			return userFoodContractData.upgradeRemainingTime;
		}

		return GameConstants.ZERO;
	}

	public int GetFoodProduceRemainingTime() {
		if (userFoodContractData != null) {
			return userFoodContractData.foodProduceRemainingTime;
		}
		
		return GameConstants.ZERO;
	}

	/// <summary>
	/// The shown count is truncated, matching what ClaimFood pays out.
	/// </summary>
	public string GetproducedFood() {
		if (userFoodContractData != null) {
			return ((int) userFoodContractData.producedFood).ToString();
		}
		
		return "0";
	}

	/// <summary>
	/// An upgrade is offered only while the oven is idle, meaning a record exists and no production
	/// time is left.
	/// </summary>
	public bool CheckUpgradble() {
		if (userFoodContractData != null && userFoodContractData.foodProduceRemainingTime == GameConstants.ZERO) {
			return true;
		}

		return false;
	}
}
