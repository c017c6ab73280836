/*
 * Dialog for the oven's food delivery, drawing all its numbers from the FoodDelivery singleton.
 * Show sets the static texts and the upgrade button's look. Init, called when the dialog opens,
 * clears and re-registers the upgrade, order, claim and speed-up handlers, and a tutorial case can
 * stop it early. Every frame, Update animates a dot label and calls InitUpdateableLabeles, which
 * uses the timers and contract data to pick between an upgrading layout and a normal one. It also
 * refreshes costs and labels, stops the kitchen sound, and starts or stops the claim animation.
 * Hide stops the shared dialog sound source.
 */
using UnityEngine;
using data;
using manager;
using util;

public class FoodDeliveryDialog : Dialog {

	private FoodDelivery foodDelivery;

	public UIButton closeBtn;
	public UIButton upgradeBtn;
	public UISprite upgradeBtnSprite;
	public UIButton orderBtn;
	public UIButton tapToClaimBtn;

	public UILabel foodDuration;
	public UILabel title;
	public UILabel tapToClaimLabel;
	public UILabel orderLabel;
	public UISprite orderCoinSprite;
	public UILabel orderValueLabel;
	public UILabel levelLabel;
	public UILabel timeLabel;
	public UILabel foodLabel;

	public UILabel upgradePrice;
	public UISprite upgradePriceCoin;
	public UISprite upgradeBtnIcon;

	public UILabel upgradingLabel;

	public GameObject upgradePriceContainer;
	public GameObject timerBottomGO;
	public GameObject timerTopGO;

	public UIButton speedUpBtn;
	public UILabel speedUpLbl;
	public UILabel speedUpFreeLbl;
	public UILabel speedUpPriceLbl;

	public UILabel dotLabel;
	/// <summary>
	/// Seconds since the dot label last changed; DotAnimation adds Time.deltaTime to it every
	/// frame.
	/// </summary>
	private float dotCurrTime = 0.0f;
	private readonly int DOT_LABEL_LIMIT = 3;
	private readonly float DOT_ANIM_TIME = 0.5f;

	// Use this for initialization
	void Start () {
	}

	public override void InitDialogMode() {
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public void StartIconAnimation() {
		// The pulse is switched on only for players at or below the configured maximum level for
		// button animations.
		if (DataManager.GetInstanse().userData.level <= DataManager.GetInstanse().userData.configData.buttonsAnimationMaxLevel)
			 orderBtn.GetComponent<TweenScale>().enabled = true;
	}

	public void StopIconAnimation() {
		orderBtn.GetComponent<TweenScale>().enabled = false;
	}

	public override void Show() {
		base.Show ();

		gameScene = GameScene.instance;
		// Unlike Init, Show does not clear closeBtn.onClick, so every Show adds one more Hide
		// delegate.
		EventDelegate.Add (closeBtn.onClick, delegate (){
			Hide();
		});

		title.text = StringsConstants.daily_reward_food;
		upgradingLabel.text = StringsConstants.upgrading;
		tapToClaimLabel.text = StringsConstants.tap_to_claim;
		gameScene.HideOvenDoneView();
		InitUpgradeButtonState();
	}

	public void EnableTapToClaimLabelAnimation() {
		tapToClaimLabel.GetComponent<TweenScale>().enabled = true;
	}

	public void DisableTapToClaimLabelAnimation() {
		tapToClaimLabel.GetComponent<TweenScale>().enabled = false;
	}

	// Update is called once per frame
	void Update () {
		base.Update();

		DotAnimation();
		InitUpdateableLabeles();
	}

	public void DotAnimation() {
		// Every 0.5 seconds adds one dot until there are three, then clears the label, which gives
		// "", ".", "..", "..." and back to "".
		if (dotCurrTime >= DOT_ANIM_TIME && dotLabel.text.Length < DOT_LABEL_LIMIT) {
			dotCurrTime = 0;
			dotLabel.text += ".";
		} else if (dotCurrTime >= DOT_ANIM_TIME && dotLabel.text.Length == DOT_LABEL_LIMIT) {
			dotCurrTime = 0;
			dotLabel.text = string.Empty;
		}
		dotCurrTime += Time.deltaTime;
	}
	
	//call on opne dialog
	public void Init() {
		foodDelivery = FoodDelivery.instance;

		// Clearing first stops repeated openings from stacking duplicate handlers on the same
		// buttons.
		upgradeBtn.onClick.Clear();
		orderBtn.onClick.Clear();
		tapToClaimBtn.onClick.Clear();
		speedUpBtn.onClick.Clear();

		// Starts the kitchen sound while food is still being produced; InitUpdateableLabeles stops
		// it once the production time reaches zero.
		if(foodDelivery.GetFoodProduceRemainingTime() > 0) {
			SoundManager.getInstance().playSound(SoundManager.KITCHEN, GameScene.instance.dialogSoundSource, true);
		}

		EventDelegate.Add (upgradeBtn.onClick, delegate () {
			EventManager.TriggerEvent(TutorialManager.OVEN_UPGRADED);
			foodDelivery.ClaimFoodForUpgrade();
			UpgradeSound();
			timeLabel.gameObject.transform.position = timerTopGO.transform.position;
			upgradingLabel.gameObject.SetActive(true);
			InitUpgradeButtonState();
		});

		// In tutorial mode, for a player at level 5 or above who can afford the upgrade from
		// contract level 1, this fires the oven tutorial event and returns. The order, claim and
		// speed-up handlers are then never added and the button states are not set, so only the
		// upgrade button is wired.
		if (InputController.instance.isTutorialMode && DataManager.GetInstanse().userData.level >= 5 && DataManager.GetInstanse().userData.coin >= FoodDelivery.instance.GetUpGradePrice() && FoodDelivery.instance.currentContractData.level == 1) {
			EventManager.TriggerEvent(TutorialManager.USER_LEVEL_FOR_OVEN);
			return;
		}

		EventDelegate.Add (orderBtn.onClick, delegate () {
			if(foodDelivery.userCanOrder) {
			  // An order is allowed while cost index times remaining production time stays within
			  // (number of costs - 1) times the contract duration. For example, with 3 costs and a
			  // duration of 60, the limit is 120; cost index 2 with 70 seconds left gives 140, so
			  // the last-contract toast is shown.
			  if (foodDelivery.GetCostIndex() * foodDelivery.userFoodContractData.foodProduceRemainingTime <= (foodDelivery.currentContractData.costs.Count - 1) * foodDelivery.currentContractData.duration) {
			    foodDelivery.AgreeToNewContract();
			    EventManager.TriggerEvent(TutorialManager.FOOD_ORDERED);
			  } else {
					Util.ShowToastMassage(StringsConstants.oven_last_contract, Color.white, UtilConstants.TOAST_TIME);
			  }
			}
		});

		EventDelegate.Add (tapToClaimBtn.onClick, delegate () {
			// The claim depends on the number shown in foodLabel, which InitUpdateableLabeles
			// rewrites every frame from GetproducedFood.
			if (int.Parse(foodLabel.text) > 0) {
				foodDelivery.ClaimFood();
				ParticlesManager.GetInstance().Create(ParticlesManager.FOOD_PARTICLES_2D, gameScene.foodDeliveryDialog.tapToClaimBtn.transform.position, false, true);
			}
			DisableTapToClaimLabelAnimation();
		});

		EventDelegate.Add (speedUpBtn.onClick, delegate () {
			SpeedUpUpgrade();
		});

		InitUpdateableLabeles();
		InitOrderButtonState();
		InitUpgradeButtonState();

		if(GameScene.instance.ovenButton != null)
			GameScene.instance.ovenButton.GetComponent<OvenButton>().StopIconAnimation();
	}

	public void InitOrderButtonState(){
		// Same limit as the order click handler, but here it only sets the look: green and full
		// alpha when ordering is allowed, disabled sprite and half alpha when not.
		if (foodDelivery.GetCostIndex () * foodDelivery.userFoodContractData.foodProduceRemainingTime <= (foodDelivery.currentContractData.costs.Count - 1) * foodDelivery.currentContractData.duration) {
			orderBtn.normalSprite = "btn_green";
			orderBtn.pressedSprite = "btn_green";
			orderLabel.alpha = 1.0f;
			orderValueLabel.alpha = 1.0f;
			orderCoinSprite.alpha = 1.0f;
		} else {
			orderBtn.normalSprite = "btn_disabled";
			orderBtn.pressedSprite = "btn_disabled";
			orderLabel.alpha = 0.5f;
			orderValueLabel.alpha = 0.5f;
			orderCoinSprite.alpha = 0.5f;
		}
	}

	public void InitUpgradeButtonState(){

		// A null next contract means there is no further level, so the upgrade controls are
		// hidden. Otherwise the unlock level decides only between the active and the dimmed look;
		// the click handler stays registered either way.
		FoodContractData nextContractData = FoodDelivery.instance.GetNextContractData();

		if (nextContractData != null) {
			if (nextContractData.unlockLevel <= DataManager.GetInstanse ().userData.level) {
				upgradeBtn.normalSprite = "btn_passive";
				upgradeBtn.pressedSprite = "btn_passive";
				upgradePriceCoin.alpha = 1.0f;
				upgradeBtnIcon.alpha = 1.0f;
				upgradePrice.alpha = 1.0f;
			} else {
				upgradeBtn.normalSprite = "btn_disabled";
				upgradeBtn.pressedSprite = "btn_disabled";
				upgradePriceCoin.alpha = 0.5f;
				upgradeBtnIcon.alpha = 0.5f;
				upgradePrice.alpha = 0.5f;
			}
		} else {
			upgradeBtn.gameObject.SetActive (false);
			upgradePriceCoin.gameObject.SetActive (false);
			upgradeBtnIcon.gameObject.SetActive (false);
			upgradePrice.gameObject.SetActive (false);
		}
	}

	public void UpgradeSound() {
		SoundManager.getInstance().playSound(SoundManager.POWER, GameScene.instance.dialogSoundSource, false);
	}

	public void OrderSound() {
	}

	public void ClaimSound() {
		SoundManager.getInstance().playSound(SoundManager.KITCHEN_OFF, GameScene.instance.dialogSoundSource, false);
	}
	

	public void SpeedUpUpgrade() {
		// Works only while an upgrade is running. The feather price comes from the remaining time.
		// If the player has enough feathers, the upgrade timer is zeroed, the UI is refreshed, the
		// spend is recorded as a negative feather amount, the cage is synced and the speed-up is
		// logged. If not, the buy-feather dialog opens.
		if (foodDelivery.userFoodContractData.upgradeRemainingTime > 0) {
			long remainingTime = foodDelivery.GetUpgradeRemainingTime();
			int featherCost = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime (remainingTime);
			if (DataManager.GetInstanse ().userData.feather >= featherCost) {
				foodDelivery.userFoodContractData.upgradeRemainingTime = 0;
				InitUpdateableLabeles();
				InitOrderButtonState();
				InitUpgradeButtonState();
				ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_FOOD_UPGRADE_CLAIM, featherCost * -1, false);
				GameScene.instance.callSyncCage ();

				AnalyticsManager.instance.LogSpeedUpEvent(AnalyticsManager.EVENT_FOOD_UPGRADE_SPEED_UP, featherCost, remainingTime);
			} else {
				manager.DialogManager.GetInstance ().ShowBuyFeatherDialog ();
			}
		}
	}

	private void InitUpdateableLabeles() {
		// Runs every frame as well as from Init and SpeedUpUpgrade, and does nothing until Init
		// has set foodDelivery.
		if (foodDelivery != null && foodDelivery.userFoodContractData != null) {
			if(foodDelivery.userFoodContractData.upgradeRemainingTime > 0) {

				orderBtn.gameObject.SetActive(false);
				upgradeBtn.gameObject.SetActive(false);

				// During an upgrade the label shows the current contract's level minus one. The
				// speed-up button appears only when that value is above 1, so the upgrade out of
				// level 1 never offers it.
				int previousLevel = foodDelivery.GetCurrentContract().level - 1;
				if (previousLevel > 1) {
					speedUpBtn.gameObject.SetActive(true);

					speedUpLbl.text = StringsConstants.speedup;
					speedUpFreeLbl.text = StringsConstants.free_speedup;
				} else {
					speedUpBtn.gameObject.SetActive(false);
				}
			
				timeLabel.gameObject.transform.position = timerTopGO.transform.position;
				upgradingLabel.gameObject.SetActive(true);
				upgradePriceContainer.gameObject.SetActive(false);

				levelLabel.text = StringsConstants.lv + " " + (foodDelivery.GetCurrentContract().level - 1);
			} else {
				orderBtn.gameObject.SetActive(true);
				speedUpBtn.gameObject.SetActive(false);

				timeLabel.gameObject.transform.position = timerBottomGO.transform.position;
				upgradingLabel.gameObject.SetActive(false);

				if (FoodDelivery.instance.GetNextContractData() != null) {
					upgradeBtn.gameObject.SetActive(true);
					upgradePriceContainer.gameObject.SetActive(true);
					upgradePrice.text = foodDelivery.GetUpGradePrice().ToString();
				}

				levelLabel.text = StringsConstants.lv + " " + foodDelivery.GetCurrentContract().level.ToString();
			}
		
			orderValueLabel.text = foodDelivery.GetUpdatePrice().ToString();

			foodDuration.text = foodDelivery.GetCurrentContract().food + "/" + Util.convertTimeInSecondsToString(foodDelivery.GetCurrentContract().duration);


			// The timer shows food production time and falls back to the upgrade time once
			// production is at zero; the order label switches between "order" and "order more" on
			// the same test.
			int timeRest = foodDelivery.GetFoodProduceRemainingTime();
			if (timeRest == 0) {
				timeRest = foodDelivery.GetUpgradeRemainingTime();
				orderLabel.text = StringsConstants.order;;
			} else {
				orderLabel.text = StringsConstants.order_more;
			}

			// A zero feather cost shows the free speed-up label instead of the price.
			int featherCost = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(timeRest);
			if (featherCost > 0) {
				speedUpLbl.gameObject.SetActive(true);
				speedUpFreeLbl.gameObject.SetActive(false);

				speedUpPriceLbl.text = featherCost.ToString();
			} else {
				speedUpLbl.gameObject.SetActive(false);
				speedUpFreeLbl.gameObject.SetActive(true);
			}

			timeLabel.text = Util.convertTimeInSecondsToString(timeRest);

			foodLabel.text = foodDelivery.GetproducedFood();


			// Stops the kitchen loop once nothing is cooking, even if the dialog stays open.
			if(foodDelivery.GetFoodProduceRemainingTime() <= 0 && GameScene.instance.dialogSoundSource!= null && GameScene.instance.dialogSoundSource.isPlaying) {
				GameScene.instance.dialogSoundSource.Stop();
			}

			InitOrderButtonState();

			//HAX animations
			if(timeRest == 0 && FoodDelivery.instance != null && int.Parse(FoodDelivery.instance.GetproducedFood()) > 0)
				EnableTapToClaimLabelAnimation();
			else
				DisableTapToClaimLabelAnimation();
        }
	}

	public override void Hide() {
		base.Hide ();

		//stop kitchen sound on close food dialog
		if(GameScene.instance.dialogSoundSource != null) {
			GameScene.instance.dialogSoundSource.Stop();
		}
	}
}
