using System.Collections.Generic;
using UnityEngine;

namespace manager
{
	/// <summary>
	/// Walks the player through the tutorial steps of the config: each sub step shows its bubble (or,
	/// in a guide step, the tutorial guide) and ends when the event named by its completeEventName
	/// is triggered through EventManager; a bubble ends once it has slid away. A step with a
	/// requirement starts once the event it names has happened.
	/// </summary>
	public class TutorialManager : MonoBehaviour
	{
		public static readonly string SUB_STEP_END_EVENT = "sub_step_end";
		public static readonly string ANYWHERE_TOUCH_EVENT = "anywhere_touch";
		public static readonly string POINT_ON_GAME_OBJECT_EVENT = "point_on_game_object";
		public static readonly string DOG_HAPPY_EVENT = "dog_happy";
		public static readonly string DOG_EATING_EVENT = "dog_eating";
		public static readonly string FINISH_FOOD = "finish_food";
		public static readonly string OVEN_CLAIMED = "oven_claimed";
		public static readonly string OVEN_UPGRADED = "oven_upgraded";
		public static readonly string USER_LEVEL_FOR_OVEN = "user_level_for_oven";
		public static readonly string FOOD_ORDERED = "food_ordered";
		public static readonly string CARD_NEEDED = "card_needed";
		public static readonly string ONE_DOG_UPGRADED_TO_ADULT = "one_dog_upgraded_to_adult";
		public static readonly string THIRD_QUEST_ABLE_DOGS = "third_quest_able_dogs";
		public static readonly string DOG_GROW_LEVEL = "dog_grow_level";
		public static readonly string BREED_TAB_OPENED = "breed_tab_opened";
		public static readonly string TERRIER_IS_BACK = "terrier_is_back";
		public static readonly string CLAIM_TERRIER = "claim_terrier";
		public static readonly string DOG_SENT_TO_QUEST = "dog_sent_to_quest";
		public static readonly string DOG_SENT_TO_QUEST_2 = "dog_sent_to_quest_2";
		public static readonly string DOG_SENT_TO_QUEST_1_5 = "dog_sent_to_quest_1_5";
		public static readonly string DOG_RETURNED_FROM_QUEST = "dog_returned_from_quest";
		public static readonly string QUEST_FAIL = "quest_fail";
		public static readonly string QUEST_COMPLETE = "quest_complete";

		public static TutorialManager instance;
		public static bool showQuestButton;

		/// <summary>The object the current sub step points at.</summary>
		public GameObject tutorialObject;

		public List<TutorialStep> steps = new List<TutorialStep>();

		private int currentStepIndex;
		private string awaitedEvent;

		private void Awake()
		{
			instance = this;
		}

		private void Start()
		{
			if (PreferenceManager.getInstance().IsTutorialPassed())
			{
				return;
			}
			foreach (TutorialStep.TutorialStepData stepData in DataManager.GetInstanse().userData.configData.tutorialSteps)
			{
				steps.Add(new TutorialStep(stepData));
			}
			currentStepIndex = PreferenceManager.getInstance().GetTutorialStepIndex();
			WaitForSubStepEnd();
		}

		private void OnDestroy()
		{
			StopWaiting();
			if (instance == this)
			{
				instance = null;
			}
		}

		public TutorialStep GetCurrnetStep()
		{
			return currentStepIndex < steps.Count ? steps[currentStepIndex] : null;
		}

		// Called by name (Invoke) once a tutorial dog is back from its quest.
		private void DogRetrunedFromQuestEvent()
		{
			EventManager.TriggerEvent(DOG_RETURNED_FROM_QUEST);
		}

		private void WaitForSubStepEnd()
		{
			StopWaiting();
			TutorialStep step = GetCurrnetStep();
			if (step == null)
			{
				return;
			}
			if (step.currentSubStepIndex == 0 && step.stepData.requirement != string.Empty && !PreferenceManager.getInstance().IsTutorialRequirement(step.stepData.requirement))
			{
				// The bubble of the step before has slid away; it closes while this step waits.
				if (GameScene.instance.tutorialBubbleScript.IsOpen)
				{
					GameScene.instance.tutorialBubbleScript.Hide();
				}
				awaitedEvent = step.stepData.requirement;
				EventManager.StartListening(awaitedEvent, OnRequirementMet);
				return;
			}
			TutorialSubStep.TutorialSubStepData subStepData = step.stepData.tutorialSubSteps[step.currentSubStepIndex].subStepData;
			if (step.stepData.type == TutorialStep.TYPE_GUIDE)
			{
				GetComponent<TutorialGuideManager>().ShowGuide(subStepData.text, TutorialGuideManager.happyMode);
			}
			else
			{
				GameScene.instance.tutorialBubbleScript.Init(subStepData);
			}
			awaitedEvent = subStepData.completeEventName;
			EventManager.StartListening(awaitedEvent, OnSubStepEnd);
		}

		private void StopWaiting()
		{
			if (awaitedEvent != null)
			{
				EventManager.StopListening(awaitedEvent, OnSubStepEnd);
				EventManager.StopListening(awaitedEvent, NextSubStep);
				EventManager.StopListening(awaitedEvent, OnRequirementMet);
				awaitedEvent = null;
			}
		}

		private void OnRequirementMet()
		{
			PreferenceManager.getInstance().SetTutorialRequirement(awaitedEvent);
			WaitForSubStepEnd();
		}

		/// <summary>
		/// The sub step's action is done: the guide closes at once, the bubble slides away first.
		/// </summary>
		private void OnSubStepEnd()
		{
			StopWaiting();
			if (GetCurrnetStep().stepData.type == TutorialStep.TYPE_GUIDE)
			{
				if (GameScene.instance.isTutorialGuideOpen)
				{
					GetComponent<TutorialGuideManager>().CloseGuideTutorial();
				}
				NextSubStep();
			}
			else
			{
				awaitedEvent = SUB_STEP_END_EVENT;
				EventManager.StartListening(awaitedEvent, NextSubStep);
				GameScene.instance.tutorialBubbleScript.Close();
			}
		}

		private void NextSubStep()
		{
			StopWaiting();
			TutorialStep step = GetCurrnetStep();
			AnalyticsManager.instance.LogTutorialStep(currentStepIndex, step);
			tutorialObject = null;
			step.currentSubStepIndex++;
			if (step.currentSubStepIndex >= step.stepData.tutorialSubSteps.Count)
			{
				currentStepIndex++;
				PreferenceManager.getInstance().SetTutorialStepIndex(currentStepIndex);
				if (currentStepIndex >= steps.Count)
				{
					PreferenceManager.getInstance().SetTutorialPassed(true);
					AnalyticsManager.instance.LogTutorialFinished();
					InputController.instance.isTutorialMode = false;
					if (GameScene.instance.tutorialBubbleScript.IsOpen)
					{
						GameScene.instance.tutorialBubbleScript.Hide();
					}
				}
			}
			WaitForSubStepEnd();
		}
	}
}
