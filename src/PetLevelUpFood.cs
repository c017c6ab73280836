/*
 * Lets each pet reach its next level by eating food in three portions or, when the next level's
 * config asks for cards, by spending cards with the pet's card id. Start takes the pet's data from
 * its DogAI, loads the level and next-level config, sets up the CurrencyCollector's coin contract
 * and splits the required food into portions. After each level-up the same steps run again for the
 * new level. Static counters shared by all pets track how many can breed or take quests, and they
 * drive the quest button and tutorial events. Results are shown in the scene's pet info dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using util;
using data;
using manager;

public class PetLevelUpFood : MonoBehaviour {
	/// <summary>
	/// Number of feeding portions per level; the remainder of the required food is added to the
	/// last portion.
	/// </summary>
	private readonly int STEP_DIV = 3;

	public PetLevelData petLevelData { get; set; }

	public PetFoodData petNextLevelFoodData { get; set; }

	/// <summary>
	/// Food per portion, equal to required food divided by STEP_DIV, while modeEatingStep holds the
	/// remainder. With 10 required, the portions are 3, 3 and 3 + 1.
	/// </summary>
	public int eatingStep { get; set; }

	public int modeEatingStep { get; set; }

	/// <summary>
	/// Number of portions already eaten toward the next level, from 0 to STEP_DIV.
	/// </summary>
	public int eatingStepIndex { get; set; }

	private BirdData dogData;

	private bool resetStep;

	/// <summary>
	/// The static counters and flags are shared by every instance of this component.
	/// </summary>
	private static int dogsCountAbleToBreed;

	public static int dogsCountAbleToQuest;

	private static int dogsCountAbleToThirdQuest;

	/// <summary>
	/// Makes ONE_DOG_UPGRADED_TO_ADULT fire only once across all pets.
	/// </summary>
	private static bool oneDogUpgradedWithCard;

	private static bool cardForUpgradeNeeded = true;

	/// <summary>
	/// InitFoodForUpdate must run before InitEatingStep, which reads the petNextLevelFoodData it
	/// loads.
	/// </summary>
	void Start () {
		dogData = gameObject.GetComponent<DogAI>().dogData;
		InitFoodForUpdate();
		InitEatingStep();

		// Scans all pets while the quest counter is still zero. A pet at level 5 or more counts
		// only toward breeding, so one with birdId 14 at level 5 is not added to the quest count
		// here.
		if (dogsCountAbleToQuest == 0) {
			foreach (GameObject dogGameObject in DataManager.GetInstanse().birdObjects) {
				DogAI dogAI = dogGameObject.GetComponent<DogAI>();
				if (dogAI != null) {
					if (int.Parse(dogAI.dogData.level) >= 5) {
						dogsCountAbleToBreed++;
					} else if (int.Parse(dogAI.dogData.level) >= 3 && int.Parse(dogAI.dogData.birdId) == 14) {
						dogsCountAbleToQuest++;
					}
				}
			}
		}

		// QUEST mode
		if (DogInfoNewDialog.reopenFlag && gameObject.GetComponent<DogAI>().dogData.userBirdId.Equals(QuestStoryDialog.selectedUserBirdId)) {
			// When the flag is set for the pet chosen in the quest story dialog, its info dialog
			// reopens and both markers are cleared, so this happens once.
			DogInfoNewDialog.reopenFlag = false;
			GameScene.instance.dogInfoNewDialog.Show(gameObject.GetComponent<DogAI>());
			QuestStoryDialog.selectedUserBirdId = string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Does nothing at max level, where petNextLevelFoodData is null.
	/// </summary>
	public void InitEatingStep() {
		if (petNextLevelFoodData != null) {
			eatingStep = petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level) / STEP_DIV;
			modeEatingStep = petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level) % STEP_DIV;
			SetEatingStepIndex();
		}
	}

	/// <summary>
	/// Index 0 means nothing has been eaten, and any eaten amount raises the index to at least 1,
	/// so 2 eaten with portions of 3 gives 1. With portions of size 0, the index goes straight to
	/// the last portion.
	/// </summary>
	public void SetEatingStepIndex() {
		if (dogData.currentLevelFood > 0) {
			// Counts the portions already eaten from the portion size. With 9 required and 3
			// eaten, 3/3 gives index 1; a full bar stays on the last portion.
			eatingStepIndex = eatingStep > 0 ? Math.Min(dogData.currentLevelFood / eatingStep, STEP_DIV - 1) : STEP_DIV - 1;
			if (eatingStepIndex == 0) {
				eatingStepIndex = 1;
			}
		} else {
			eatingStepIndex = 0;
		}
	}

	/// <summary>
	/// Level data is looked up by economy type and then by the level string. The next level's food
	/// data is keyed by the level plus one as a string, so level "4" reads key "5". When that next
	/// level needs cards, its requiredFood is added to currentLevelFood.
	/// </summary>
	public void InitFoodForUpdate() {
		ConfigData configData = DataManager.GetInstanse().userData.configData;
		petLevelData = ((IDictionary)configData.petLevelProperties[dogData.economyType])[dogData.level] as PetLevelData;
		int nextLevelIndex = int.Parse (dogData.level) + 1;
		if (configData.petFoodProperties.ContainsKey(nextLevelIndex.ToString())) {
			petNextLevelFoodData = configData.petFoodProperties[nextLevelIndex.ToString()];
			if (petNextLevelFoodData != null && petNextLevelFoodData.requiredCardCount > 0) {
				dogData.currentLevelFood += petNextLevelFoodData.requiredFood;
			}
		} else {
			petNextLevelFoodData = null;
		}

		// Sets up the pet's coin collector from the level data: coins per claim, claim period and
		// cap, each for this rarity and level.
		gameObject.GetComponent<CurrencyCollector>().InitWorkContract(
			petLevelData.GetClaimCoin(dogData.rarityID, dogData.level),
			petLevelData.claimPeriod,
			petLevelData.GetMaxClaimCoin(dogData.rarityID, dogData.level));

		gameObject.GetComponent<CurrencyCollector>().Init();
	}

	public bool RequirementForLevelUp() {
		bool needCard = false;
		if (petNextLevelFoodData != null && petNextLevelFoodData.requiredCardCount > 0) {
			needCard = true;
		}

		return needCard;
	}

	/// <summary>
	/// Returns "full" at max level, or a card count with the singular or plural word when cards are
	/// needed. Otherwise it returns the next portion's size, so with eatingStepIndex 2 of 3 the
	/// last portion is next and 10 required shows 4 instead of 3.
	/// </summary>
	public string GetLevelUpLabelText() {
		string requirement = StringsConstants.full;
		if (petNextLevelFoodData != null) {
			if (petNextLevelFoodData.requiredCardCount > 0) {
				string cardRequirement = petNextLevelFoodData.requiredCardCount == 1 ? StringsConstants.card : StringsConstants.cards;
				requirement = petNextLevelFoodData.requiredCardCount + " " + cardRequirement;
			} else {
				int foodRequirement = eatingStep;
				int tempStepIndex = eatingStepIndex + 1;
				if (tempStepIndex == STEP_DIV) {
					foodRequirement += modeEatingStep;
				}

				requirement = foodRequirement.ToString();
			}
		}

		return requirement;
	}

	/// <summary>
	/// Fraction of the next level's required food already eaten, or 0 at max level; 6 of 9 gives
	/// about 0.67.
	/// </summary>
	public float GetSlideBarValue() {
		float value = 0;
		if (!dogData.IsMaxLevel()) {
			value = (float)dogData.currentLevelFood / (float)petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level);
		}

		return value;
	}

	/// <summary>
	/// Eats one portion if the player holds enough food. On the last portion the remainder is added
	/// to eatingStep for the check, and when that total is not affordable both fields are rolled
	/// back.
	/// </summary>
	public void EatForLevelUp() {
		if (petNextLevelFoodData != null) {
			if (DataManager.GetInstanse().userData.food >= eatingStep) {
				eatingStepIndex++;
				if (eatingStepIndex == STEP_DIV) {
					eatingStep += modeEatingStep;
					if (DataManager.GetInstanse().userData.food < eatingStep) {
						Util.ShowToastMassage(string.Format(StringsConstants.have_not_food, eatingStep.ToString()), Color.white, UtilConstants.TOAST_TIME);
						eatingStepIndex--;
						eatingStep -= modeEatingStep;
						return;
					}
				}
				// Feeding also refills hunger to its max value.
				dogData.currentLevelFood += eatingStep;
				dogData.hunger = dogData.maxValue;
				// Reaching the required food levels the pet up only when no cards are needed. The
				// food count resets, and the level data, coin contract and age are reloaded for
				// the new level.
				if (dogData.currentLevelFood >= petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level) && petNextLevelFoodData.requiredCardCount == 0) {
					resetStep = true;
					DogLevelUp();
					dogData.currentLevelFood = 0;
					InitFoodForUpdate();

					gameObject.GetComponent<CurrencyCollector>().InitWorkContract(petLevelData.GetClaimCoin(dogData.rarityID, dogData.level),
						petLevelData.claimPeriod,
						petLevelData.GetMaxClaimCoin(dogData.rarityID, dogData.level));
					gameObject.GetComponent<CurrencyCollector>().InitCurrencyCollector();

					ChangeDogAge();
				}
				GameScene.instance.dogInfoNewDialog.InitLevelSlideBar(GetSlideBarValue());
				if (GameScene.instance.dogInfoNewDialog.IsOpen && GameScene.instance.dogInfoNewDialog!=null) {
					GameScene.instance.dogInfoNewDialog.InitCoinGenerationLabel(GetCoinLabelValue(), dogData.userBirdId);
				}				
				// Food is deducted after the level-up code but before InitEatingStep, so the
				// amount taken is the portion just eaten, remainder included, not the new level's
				// portion.
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, -eatingStep, false);
				// resetStep makes the portions be recomputed for the new level.
				if (resetStep && petNextLevelFoodData != null) {
					InitEatingStep();
					resetStep = false;
				}

				GameScene.instance.dogInfoNewDialog.InitLevelUpLabel(GetLevelUpLabelText());
			} else {
				// Without enough food, the oven button is animated and a toast names the portion
				// size.
				if (GameScene.instance.ovenButton != null) {
					GameScene.instance.ovenButton.GetComponent<OvenButton>().StartIconAnimation();
				}

				Util.ShowToastMassage(string.Format(StringsConstants.have_not_food, eatingStep.ToString()), Color.white, UtilConstants.TOAST_TIME);
			}
		} 
	}

	/// <summary>
	/// Spends the required cards by sending a clone with a negative count to ACTION_ADD_CARD. It
	/// then levels the pet up, resets its food and recomputes the coin contract and portions for
	/// the new level. cardBtn is used only as the shop's return target.
	/// </summary>
	public void PayCardForLevelUp(GameObject cardBtn) {		
		if (petNextLevelFoodData != null) {
			CardData targetUserCard = DataManager.GetInstanse().userData.GetUserCardById(dogData.cardId);
			if (targetUserCard != null && targetUserCard.count >= petNextLevelFoodData.requiredCardCount) {
				CardData addCard = targetUserCard.Clone();
				addCard.count = -petNextLevelFoodData.requiredCardCount;
				DogLevelUp();
				ChangeDogAge();
				dogData.currentLevelFood = 0;
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_CARD, addCard, false);
				GoalManager.getInstance().UseCardsForUpgrade(Math.Abs(addCard.count), dogData.geneId);

				InitFoodForUpdate();
				
				gameObject.GetComponent<CurrencyCollector>().InitWorkContract(petLevelData.GetClaimCoin(dogData.rarityID, dogData.level),
					petLevelData.claimPeriod,
					petLevelData.GetMaxClaimCoin(dogData.rarityID, dogData.level));
				gameObject.GetComponent<CurrencyCollector>().InitCurrencyCollector();

				if (GameScene.instance.dogInfoNewDialog.IsOpen && GameScene.instance.dogInfoNewDialog!=null) {
					GameScene.instance.dogInfoNewDialog.InitCoinGenerationLabel(GetCoinLabelValue(), dogData.userBirdId);
				}
				if (petNextLevelFoodData != null) {
					eatingStep = petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level) / STEP_DIV;
					modeEatingStep = petNextLevelFoodData.GetRequiredFood(dogData.rarityID, dogData.level) % STEP_DIV;
					SetEatingStepIndex();
					resetStep = false;
				}

				GameScene.instance.dogInfoNewDialog.InitLevelUpLabel(GetLevelUpLabelText());
				GameScene.instance.dogInfoNewDialog.InitLevelSlideBar(GetSlideBarValue());
			} else if (InputController.instance.isTutorialMode
			           && TutorialManager.instance.GetCurrnetStep().stepData.id < TutorialConstants.GIVING_LABRADOR_CARD_STEP_ID) {
				// In the tutorial before GIVING_LABRADOR_CARD_STEP_ID, missing cards only produce
				// a toast.
				Util.ShowToastMassage(string.Format(StringsConstants.have_not_card, petNextLevelFoodData.requiredCardCount), Color.white, UtilConstants.TOAST_TIME);
			} else if (InputController.instance.isTutorialMode
			           && TutorialManager.instance.GetCurrnetStep().stepData.id == TutorialConstants.GIVING_LABRADOR_CARD_STEP_ID
			           && int.Parse(dogData.birdId) == 31) {
				// At that step, for birdId 31, CARD_NEEDED is raised 0.1 seconds later. Invoke
				// finds FireTutorialEvent by its name string, so renaming the method breaks this
				// call.
				Invoke("FireTutorialEvent", 0.1f);
			} else {
				// STORE mode
				DialogManager.GetInstance().ShowShopDialog();
				// Otherwise the shop opens on the all-birds category and goes to the item with
				// this pet's birdId, returning to cardBtn.
				GameScene.instance.ShopDialogScript.comeToGameObject = cardBtn;
				GameScene.instance.ShopDialogScript.ShowShopView(ShopDataManager.CATEGORY_ALL_BIRDS, string.Empty);
				GameScene.instance.ShopDialogScript.SetShopViewByCategory(ShopDataManager.CATEGORY_ALL_BIRDS);
				GameScene.instance.ShopDialogScript.currentGoalItemId = dogData.birdId;
				GameScene.instance.ShopDialogScript.GoToFlingerDogItem();
			}
		}
	}

	void FireTutorialEvent() {
		EventManager.TriggerEvent(TutorialManager.CARD_NEEDED);
	}

	/// <summary>
	/// A pet becomes adult when it reaches BirdData.DOG_ADULT_LEVEL while still teenage, which also
	/// adds to the breeding count.
	/// </summary>
	public void ChangeDogAge() {
		// pet grows up
		if (int.Parse(dogData.level) == BirdData.DOG_ADULT_LEVEL
		    && dogData.age == BirdData.teenage) {
			dogsCountAbleToBreed++;
			GameScene.instance.ChangeBirdAge(GameScene.instance.getBirdById(dogData.userBirdId), BirdData.adult);

			if (!oneDogUpgradedWithCard) {
				// tutorial mode체에 카드로 레벨업하는 애완동물이 없는 경우 레벨업 튜토리얼 스탭으로 넘어가기 위함
				EventManager.TriggerEvent(TutorialManager.ONE_DOG_UPGRADED_TO_ADULT);
				oneDogUpgradedWithCard = true;
			}
		}

		// quest mode
		if (int.Parse(dogData.level) >= 3 && int.Parse(dogData.birdId) == 14) {
			// Counts toward quests at level 3 or more for birdId 14, the same rule as the scan in
			// Start.
			dogsCountAbleToQuest++;
		}

		// The quest button is shown and the preference saved the first time any pet qualifies.
		if (dogsCountAbleToQuest >= 1 && !TutorialManager.showQuestButton) {
			TutorialManager.showQuestButton = true;
			PreferenceManager.getInstance().SetShowQuestButton(true);
			GameScene.instance.questsBtn.gameObject.SetActive(true);
		}

		// event for tutorial mode third Quest
		if (InputController.instance.isTutorialMode) {
			// Counts pets with birdId 31 at level 5 or more, and separately those at exactly level
			// 4 because of the else-if; the event fires when there is at least one of each.
			int readyDogCount = 0;
			int oreyDogCount = 0;
			int currentLabradorCardCount = 0;

			foreach (GameObject dogGameObject in DataManager.GetInstanse().birdObjects) {
				DogAI dogAI = dogGameObject.GetComponent<DogAI>();
				if (dogAI != null) {
					if (int.Parse(dogAI.dogData.level) >= 5 && int.Parse(dogAI.dogData.birdId) == 31) {
						readyDogCount++;
					} else if (int.Parse(dogAI.dogData.level) >= 4 && int.Parse(dogAI.dogData.birdId) == 31) {
						currentLabradorCardCount++;
					}
				}
			}

			if (currentLabradorCardCount >= 1 && readyDogCount >= 1) {
				EventManager.TriggerEvent(TutorialManager.THIRD_QUEST_ABLE_DOGS);
			}
		}
	}

	/// <summary>
	/// The level is stored as a string, so it is parsed, incremented and written back. Reaching "3"
	/// raises the tutorial event, and HandleGoal(49, ...) receives the gene id and the new level.
	/// </summary>
	public void DogLevelUp() {		
		dogData.level = (int.Parse (dogData.level) + 1).ToString();
		dogData.CalculateTrainPoint();
		if (dogData.level.Equals("3")) {
			EventManager.TriggerEvent(TutorialManager.DOG_GROW_LEVEL);
		}

		AnalyticsManager.instance.LogCreatureLevelUpEvent(dogData);	
		GoalManager.getInstance().HandleGoal(49, GoalConstants.TARGET_VALUE_ZERO, dogData.geneId, dogData.level);
		gameObject.GetComponent<DogAI>().CreateLevelUpParticles();
	}

	/// <summary>
	/// Builds "max coins / time", truncating the cap and multiplying earnTime by
	/// GameConstants.MINUTE_TO_SECOUND before formatting.
	/// </summary>
	public string GetCoinLabelValue() {
		return ((int)petLevelData.GetMaxClaimCoin(dogData.rarityID, dogData.level)).ToString() + " / " + Util.convertTimeInSecondsToString(petLevelData.earnTime * GameConstants.MINUTE_TO_SECOUND);
	}
}
