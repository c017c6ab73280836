/*
 * Keeps the player's story and daily quest state in one lazily created shared instance. Server
 * JSON is parsed into per-chapter story lists and one daily list, and the current indexes,
 * selected dogs, success percentages and per-dog point caps are remembered alongside them. A
 * repeating timer runs CalculateRemainingTime, which counts quest timers and the daily refresh
 * window down by one, marks quests completed and refetches when the window closes. Starting and
 * claiming a quest changes coins or rolls rewards locally first, then calls the server and applies
 * the response on the main thread through GameScene.RunOnMainThread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using util;
using data;
using MiniJSON;
using UnityEngine;

namespace manager
{
	public class QuestsManager
	{
		/// <summary>
		/// Built on first use by GetInstance. ClearInstance drops it, so the next call builds a
		/// fresh instance with empty lists.
		/// </summary>
		private static QuestsManager instance;
		/// <summary>
		/// GiveStoryReward and GiveDailyReward store SUCCESS or FAILURE in the reward status
		/// fields, and that value is sent to the server. The claim callbacks compare against
		/// SUCCESS to decide whether the quest index advances.
		/// </summary>
		public static string SUCCESS  = "success";
		public static string FAILURE  = "failure";
		/// <summary>
		/// Position within userStoryQuests, which is the list for currentChapter. Init takes it
		/// from the quest flagged current, a successful claim advances it, and moving to a new
		/// chapter resets it to 0.
		/// </summary>
		public int currentStoryQuestIndex { get; set; } 

		/// <summary>
		/// Init sets this to -1 when no daily quest is flagged current, and GetDailyQuestData then
		/// returns null.
		/// </summary>
		public int currentDailyQuestIndex { get; set; } 

		public int currentChapter { get; set; } 

		/// <summary>
		/// Holds null until GiveStoryReward runs. ClaimStoryQuest calls GiveStoryReward before its
		/// request, so the callback's Equals always has a value.
		/// </summary>
		public string storyRewardStatus { get; set; } 

		public string dailyRewardStatus { get; set; } 

		public GameScene gameScene { get; set; } 

		/// <summary>
		/// Percentage used as the threshold of the reward roll and sent to the server when the
		/// story quest starts.
		/// </summary>
		public int storyQuestSuccessProcent { get; set; } 

		public int dailySuccessProcent { get; set; } 

		/// <summary>
		/// Per-dog point cap, computed as questPoint * questDogPointMaxProcent / 100 with integer
		/// division. For example, questPoint 200 and 40 percent give 80.
		/// </summary>
		public int storyQuestDogMaxPoint { get; set; } 

		public int dailyQuestDogMaxPoint { get; set; } 

		/// <summary>
		/// levelMismatch and geneMismatch are overwritten for each dog in CalculateSuccessProcent,
		/// so they reflect the last dog evaluated.
		/// </summary>
		public bool levelMismatch { get; set; } 

		public bool geneMismatch { get; set; } 

		/// <summary>
		/// Keyed by chapter numbers parsed from the JSON keys. userStoryQuests refers to one of
		/// these lists, so writing to a slot through either one changes both.
		/// </summary>
		public Dictionary<int, IList<QuestData>>  userAllChapterStoryQuests = new Dictionary<int, IList<QuestData>> ();
		public Dictionary<int, int> storyQuestCurrIndex = new Dictionary <int, int> ();

		public IList<QuestData> userStoryQuests;
		public IList<QuestData> userDailyQuests;
		/// <summary>
		/// Init appends the current quest's dogs to these lists. ClearCurrentSlot and
		/// ClearCurrentDailyQuestSlot remove single entries, and ResetAllData empties the story
		/// list.
		/// </summary>
		public List<BirdData> storySelectedDogs = new List<BirdData>();
		public List<BirdData> dailySelectedDogs = new List<BirdData>();
		/// <summary>
		/// Seconds until the daily quest set refreshes. When it reaches 0, a refetch follows unless
		/// a daily quest is running.
		/// </summary>
		public long dailyQuestRemainingTime;
		/// <summary>
		/// Created once by AddTimer; the null check there keeps a second timer from being
		/// registered.
		/// </summary>
		private Timer questTimer;

		public bool IsInitialized;

		/// <summary>
		/// Captures GameScene.instance once at construction. The story list starts empty and Init
		/// later replaces it with a chapter's list.
		/// </summary>
		private QuestsManager () {
			this.gameScene = GameScene.instance;
			this.userStoryQuests = new List<QuestData> ();
			this.userDailyQuests = new List<QuestData> ();
		}

		public static QuestsManager GetInstance () {
			if (instance == null) {
				instance = new QuestsManager ();
			}
			return instance;
		}

		public static void ClearInstance () {
			instance = null;
		}


		/// <summary>
		/// On success the handler moves to the main thread, runs Init, then runs OnSuccess.
		/// OnSuccess is nulled before it is invoked, so a repeated success callback cannot run it a
		/// second time.
		/// </summary>
		public void GetUserQuests (Action OnSuccess = null) {
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += delegate(object questsJson){
				gameScene.RunOnMainThread(delegate {
					Init(questsJson);
					if(OnSuccess != null){
						Action cb = OnSuccess;
						OnSuccess = null;
						cb();
					}
				});
			};
			HttpClientManager.getInstance().getQuests(request);
		}

		/// <summary>
		/// Rebuilds all quest state from the response. It expects remaining_time, a
		/// user_quests.daily list and a user_quests.story map from chapter key to quest list.
		/// </summary>
		private void Init(object questsJson){
			userStoryQuests.Clear ();
			userDailyQuests.Clear ();
			userAllChapterStoryQuests.Clear ();
			currentDailyQuestIndex = -1;
			IDictionary jsonMapQuests = (IDictionary)questsJson;
			this.dailyQuestRemainingTime = Util.OptLong(jsonMapQuests, "remaining_time", 0);
			// Schedules a local notification for the end of the daily window, with the seconds
			// cast to int.
			if(this.dailyQuestRemainingTime > 0){
				NotificationManager.instance.SendScheduleNotification((int)this.dailyQuestRemainingTime, string.Empty, StringsConstants.daily_quest_remaning_time_completed_notification, NotificationManager.DAILY_QUEST_REMAINING_TIME_COMPLETED_NOTIFICCATION);
			}
			IDictionary jsonUserQuests = (IDictionary)jsonMapQuests["user_quests"];
			IList<object> jsonListDaily = (List<object>)jsonUserQuests["daily"];
			int i;
			for(i = 0; i < jsonListDaily.Count; i ++){
				QuestData questData = new QuestData((IDictionary)jsonListDaily[i]);
				userDailyQuests.Add(questData);
				// Count - 1 is the index of the quest just appended. If several quests are flagged
				// current, the last one wins.
				if(questData.isCurrentQuest){
					currentDailyQuestIndex = userDailyQuests.Count - 1;
					dailySuccessProcent = questData.successProcent;
					for(int j = 0; j < questData.questDog.Count; j++){
						dailySelectedDogs.Add(DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(questData.questDog[j].userBirdId.ToString()));
					}
					// GetDailyQuestData reads the index set just above, so the cap is computed for
					// this same quest.
					dailyQuestDogMaxPoint = GetDailyQuestData().questPoint * DataManager.GetInstanse().userData.configData.questDogPointMaxProcent / 100;
				}
			}
			// Each key is a chapter number as a string. Int32.Parse throws if a key is not
			// numeric.
			IDictionary jsonStroyQuests = (IDictionary)((IDictionary)jsonMapQuests["user_quests"])["story"];
			IList<object> jsonListStory = null;
			IList<QuestData> listQuestData = null;
			QuestData questDatacs = null;
			foreach (DictionaryEntry entry in jsonStroyQuests) {
				jsonListStory = (List<object>)entry.Value;
				listQuestData = new List<QuestData>();
				for(i = 0; i < jsonListStory.Count; i ++){
					questDatacs = new QuestData((IDictionary)jsonListStory[i]);
					questDatacs.chapterId = Int32.Parse (entry.Key.ToString ());
					listQuestData.Add(questDatacs);
					if(questDatacs.isCurrentQuest){
						// The index is relative to this chapter's list, and currentChapter records
						// which chapter that is.
						currentStoryQuestIndex = listQuestData.Count - 1;
						currentChapter = Int32.Parse (entry.Key.ToString ());
						if(questDatacs.TimeRemaining > 0){
							NotificationManager.instance.SendScheduleNotification((int)questDatacs.TimeRemaining, string.Empty, string.Format(StringsConstants.story_quest_completed_notification, questDatacs.Title), NotificationManager.STORY_QUEST_COMPLETED_NOTIFICCATION);
						}
						for(int k = 0; k < questDatacs.questDog.Count; k++){
							storySelectedDogs.Add(DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(questDatacs.questDog[k].userBirdId.ToString()));
						}
						storyQuestSuccessProcent = questDatacs.successProcent;
						storyQuestDogMaxPoint = questDatacs.questPoint * DataManager.GetInstanse().userData.configData.questDogPointMaxProcent / 100;
					}
				}
				// Dictionary.Add throws on a repeated key. Clearing the map at the top lets a
				// refetch add every chapter again.
				userAllChapterStoryQuests.Add (int.Parse (entry.Key.ToString ()), listQuestData);

			}

			// If no chapter had a current quest, userStoryQuests stays the list emptied at the top
			// and currentChapter keeps its previous value.
			if(userAllChapterStoryQuests.ContainsKey(currentChapter)){
				userStoryQuests = userAllChapterStoryQuests [currentChapter];
			}

			IsInitialized = true;
			// Only the first call creates the timer; later Init calls leave the existing timer in
			// place.
			AddTimer ();

			// Animates the quests button for a current story quest that is neither started nor
			// completed, except early in chapter 1. For example, chapter 1 at index 2 gives 3 > 2
			// and animates, while index 1 does not.
			if(GameScene.instance != null && GetStoryQuestData() != null && !GetStoryQuestData().isQuestStarted && !GetStoryQuestData().isQuestCompleted){
				if(currentChapter > 1 || (currentStoryQuestIndex + 1) > 2){
					GameScene.instance.questsBtn.GetComponent<QuestButton>().StartIconAnimation();
				}
			}
		}

		/// <summary>
		/// Each completion of the timer runs CalculateRemainingTime, which counts every tracked
		/// value down by one, and the timer is driven through the scene's updateable list.
		/// </summary>
		public void AddTimer(){
			if(questTimer == null){
				questTimer = new Timer (1, true, true);
				questTimer.completeTimerHandler += new TimerCompleteHandler(CalculateRemainingTime);
				gameScene.AddUpdateable (questTimer);
			}
		}

		/// <summary>
		/// Per tick, the current story quest's TimeRemaining is decremented. Once it is 0 and the
		/// quest was started but not completed, the quest is marked completed a single time and
		/// tutorial events fire. Daily quests follow the same rule without events, and then the
		/// daily refresh window counts down.
		/// </summary>
		private void CalculateRemainingTime () {

			for(int i = 0; i < userStoryQuests.Count; i++){
				if(userStoryQuests[i].isCurrentQuest){
					if(userStoryQuests[i].TimeRemaining > 0){
						userStoryQuests[i].TimeRemaining --;
						if (gameScene.questStoryDialog.IsOpen) {
							gameScene.questStoryDialog.SetTimerLabel (userStoryQuests [i].TimeRemaining);
						}
					}
					else if(userStoryQuests[i].isQuestStarted && !userStoryQuests[i].isQuestCompleted){
						userStoryQuests[i].isQuestCompleted = true;

						EventManager.TriggerEvent(TutorialManager.TERRIER_IS_BACK);
						if(GameScene.instance != null){

							// The threshold here is lower than in Init: chapter 1 at index 1
							// already animates, because 2 > 1.
							if(currentChapter > 1 || (currentStoryQuestIndex + 1) > 1){
								GameScene.instance.questsBtn.GetComponent<QuestButton>().StartIconAnimation();
							}
						}

						EventManager.TriggerEvent(TutorialManager.QUEST_COMPLETE);

					}
				}
			}

			for(int i = 0; i < userDailyQuests.Count; i++){
				if(userDailyQuests[i].isCurrentQuest){
					if(userDailyQuests[i].TimeRemaining > 0){
						userDailyQuests[i].TimeRemaining --;
						if (gameScene.questStoryDialog.IsOpen) {
							gameScene.questStoryDialog.SetDailyTimerLabel (userDailyQuests [i].TimeRemaining);
						}
					}
					else if(userDailyQuests[i].isQuestStarted && !userDailyQuests[i].isQuestCompleted){
						userDailyQuests[i].isQuestCompleted = true;
					}
				}
			}

			if(dailyQuestRemainingTime > 0){
				dailyQuestRemainingTime --;
				gameScene.questStoryDialog.SetDailyQuestRemaningTimer();
				QuestData currDailyQuest = GetDailyQuestData();
				// A refetch happens only on the tick where the window reaches exactly 0, and only
				// if no daily quest is started or awaiting a claim. Otherwise ClaimDailyQuest
				// refetches once the window is 0.
				if(dailyQuestRemainingTime == 0 && (currDailyQuest == null || (!currDailyQuest.isQuestStarted && !currDailyQuest.isQuestCompleted))){
					DialogManager.GetInstance ().ShowLoadingScreen ();
					GetUserQuests (delegate {
						if (gameScene.questStoryDialog.IsOpen) {
							gameScene.questStoryDialog.UpdateDailyQuestsView ();
						}
						DialogManager.GetInstance ().HideLoadingScreen ();
					});
				}
			}
		}

		/// <summary>
		/// Returns the next quest in this chapter, else the first quest of the next chapter, else
		/// null. For example, index 4 in a five-quest chapter yields the next chapter's element 0.
		/// </summary>
		public QuestData GetNextStoryQuestData () {
			QuestData nextStoryData = null;
			if(currentStoryQuestIndex + 1 < userStoryQuests.Count){
				nextStoryData = userStoryQuests [currentStoryQuestIndex + 1];
			}
			else if(userAllChapterStoryQuests.ContainsKey(currentChapter + 1)){
				nextStoryData = userAllChapterStoryQuests [currentChapter + 1] [0];
			}
			return nextStoryData;
		}

		/// <summary>
		/// Rolls the reward locally, logs it, and sends the completion with the rolled status. The
		/// response handler returns the dogs, advances on success, and puts the server's new_story
		/// into the current slot or moves to the next chapter.
		/// </summary>
		public void ClaimStoryQuest () {
			DialogManager.GetInstance().ShowLoadingScreen ();
			// Must run before the request, because it sets storyRewardStatus, which is sent below
			// and checked in the callback.
			List<RewardData> rewards = GiveStoryReward(userStoryQuests[currentStoryQuestIndex]);
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += delegate(object jsonObject){
				gameScene.RunOnMainThread(delegate {
					IDictionary jsonMap = (IDictionary)jsonObject;
					EventManager.TriggerEvent(TutorialManager.CLAIM_TERRIER);
					QuestData data = GetStoryQuestData();
					GameObject currDog = null;
					for(int i = 0; i < data.questDog.Count; i++){
						 // Dogs present in the scene are reactivated directly. Dogs without a
						 // scene object are updated through their data, and their cage is synced
						 // by id.
						 currDog = gameScene.getBirdById(data.questDog[i].userBirdId.ToString());
						 if(currDog != null){
							currDog.SetActive(true);
						 	currDog.GetComponent<DogAI>().dogData.inQuest = false;
						 	currDog.GetComponent<DogAI>().dogData.hunger = 0;
							if(TutorialManager.instance != null && InputController.instance.isTutorialMode)
							{
								TutorialManager.instance.Invoke("DogRetrunedFromQuestEvent", 2.3f); 
							}
							GameScene.instance.callSyncCage();
						 }
						 else{
							 BirdData birdData = DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(data.questDog[i].userBirdId.ToString());
							 // userCageId is assigned first because the next line reads it back as
							 // the cage to sync.
							 HttpClientManager.getInstance().userCageId = birdData.cageId.ToString();
							 GameScene.instance.CallSyncCageById(HttpClientManager.getInstance().userCageId);
							 birdData.inQuest = false;
							 birdData.hunger = 0;
						 }
					}
					GoalManager.getInstance().HandleGoal(GoalManager.TYPE.COMPLETE_A_QUEST, 0, int.Parse(data.QuestRairityID), string.Empty);
					data.isCurrentQuest = false;
					data.isQuestStarted = false;
					string rewardStatus = string.Empty;
					// On failure the index stays put, so new_story overwrites the slot of the
					// quest just claimed.
					if(storyRewardStatus.Equals(SUCCESS)){
						currentStoryQuestIndex ++;
						rewardStatus = StringsConstants.success;
					}
					else{
						rewardStatus = StringsConstants.failed;
					}
					DialogManager.GetInstance().ShowQuestCompleteDialog(data, false);
					RewardManager.GetInstance ().GiveTrueReward (rewards, true, rewardStatus);
					QuestData newData = null;
					// For example, with 5 quests, a successful claim at index 4 makes the index 5,
					// so the chapter-finish branch runs.
					if(currentStoryQuestIndex <= userStoryQuests.Count - 1){
						newData = new QuestData ((IDictionary)jsonMap["new_story"]);
						newData.successProcent = 0;
						userStoryQuests[currentStoryQuestIndex] = newData;
					}
					else{ // finish all chapter
						GoalManager.getInstance().HandleGoal(GoalManager.TYPE.COMPLETE_ALL_QUEST);
						// Goals receive the finished chapter's number before currentChapter is
						// incremented below.
						GoalManager.getInstance().HandleGoal(GoalManager.TYPE.COMPLETE_A_CHAPTER, currentChapter);

						PreferenceManager.getInstance().SetPrologDialogPassed(false);
						currentChapter ++;

						// Stored before ProcessPrologue, which uses this value as its index into
						// the prologue list.
						DataManager.GetInstanse().userData.currentQuestChapterOnLoading = currentChapter;
						ProcessPrologue(AssetBundleManager.GetInstance().prologueList);
						// If no next chapter exists, userStoryQuests keeps the old list with the
						// index past its end, so GetStoryQuestData returns null.
						if(userAllChapterStoryQuests.ContainsKey(currentChapter)){
							userStoryQuests = userAllChapterStoryQuests [currentChapter];
							currentStoryQuestIndex = 0;
							newData = new QuestData ((IDictionary)jsonMap["new_story"]);
							newData.successProcent = 0;
							userStoryQuests[currentStoryQuestIndex] = newData;
						}
					}
					if(newData != null){
						storyQuestDogMaxPoint = newData.questPoint * DataManager.GetInstanse().userData.configData.questDogPointMaxProcent / 100;
					}
					// Clears the story dog selection only when the now-current quest is fresh.
					this.ResetAllData();
					DialogManager.GetInstance().HideLoadingScreen();
				});
			};
			// Runs before the response, so it logs the quest and index as they were before any
			// advance.
			AnalyticsManager.instance.LogStoryQuestCompleteEvent (userStoryQuests[currentStoryQuestIndex], currentStoryQuestIndex, rewards, storyRewardStatus, storyQuestSuccessProcent);
			HttpClientManager.getInstance().CompleteQuest(userStoryQuests[currentStoryQuestIndex].Id, QuestData.STORY, storyRewardStatus, request);
		}

		/// <summary>
		/// The price is taken immediately through a negative coin action. The response sets the
		/// server's remaining time, marks the quest started and hides the dogs in
		/// storySelectedDogs, while the dictionary argument is only serialized into the request.
		/// </summary>
		public void StartStoryQuest (QuestData curData, Dictionary <int, string> selectedDogsByRequarment) {
			DialogManager.GetInstance().ShowLoadingScreen ();
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, -curData.questPrice, false);
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += delegate(object jsonObject){
				gameScene.RunOnMainThread(delegate {
					GoalManager.getInstance().SpendCoin(curData.questPrice);
					IDictionary jsonMap = (IDictionary)jsonObject;
					// With a missing remaining_time, the value is 0 and the started quest
					// completes on the next timer tick.
					curData.TimeRemaining =  Util.OptLong(jsonMap, "remaining_time", 0);
					curData.isQuestStarted = true;
					curData.isQuestCompleted = false;
					DisableDogsForQuest();
					GoalManager.getInstance().HandleGoal(GoalManager.TYPE.ADD_A_QUEST, 0, int.Parse(curData.QuestRairityID), string.Empty);
					DialogManager.GetInstance().HideLoadingScreen();
				});
			};
			AnalyticsManager.instance.LogStoryQuestStartEvent (curData, currentStoryQuestIndex, storyQuestSuccessProcent);
			HttpClientManager.getInstance().StartQuest (curData.Id, storyQuestSuccessProcent, Json.Serialize(selectedDogsByRequarment), QuestData.STORY, request);
		}

		public void QuestIsStarted(){
		}

		/// <summary>
		/// Unlike the story flow, the countdown comes from the quest's Duration rather than from
		/// the response. The quest is found by reference equality with curData.
		/// </summary>
		public void StartDailyQuest(QuestData curData, Dictionary <int, string> selectedDogsByRequarment){
			DialogManager.GetInstance().ShowLoadingScreen ();
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, -curData.questPrice, false);
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += delegate(object jsonObject){
				gameScene.RunOnMainThread(delegate {
					GoalManager.getInstance().SpendCoin(curData.questPrice);
					IDictionary jsonMap = (IDictionary)jsonObject;
					for(int i = 0; i < userDailyQuests.Count; i++){
						if(userDailyQuests[i] == curData){
							userDailyQuests[i].TimeRemaining = userDailyQuests[i].Duration;
							userDailyQuests[i].isQuestStarted = true;
							userDailyQuests[i].isQuestCompleted = false;
							GoalManager.getInstance().HandleGoal(GoalManager.TYPE.ADD_A_QUEST, 0, int.Parse(curData.QuestRairityID), string.Empty);
						}
					}
					DialogManager.GetInstance().HideLoadingScreen();
				});
			};
			AnalyticsManager.instance.LogDailyQuestStartEvent (curData, currentDailyQuestIndex, dailySuccessProcent);
			HttpClientManager.getInstance().StartQuest (curData.Id, dailySuccessProcent, Json.Serialize(selectedDogsByRequarment), QuestData.DAILY, request);
		}

		/// <summary>
		/// The reward is rolled before the request so that dailyRewardStatus is set when it is sent
		/// and checked in the callback.
		/// </summary>
		public void ClaimDailyQuest () {
			QuestData data = GetDailyQuestData();
			List<RewardData> rewards = GiveDailyReward(data);

			DialogManager.GetInstance().ShowLoadingScreen ();
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += delegate(object jsonObject){
				gameScene.RunOnMainThread(delegate {
					IDictionary jsonMap = (IDictionary)jsonObject;
					DialogManager.GetInstance().HideLoadingScreen();
					for(int i = 0; i < data.questDog.Count; i++){
						BirdData birdData = DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(data.questDog[i].userBirdId.ToString());
						birdData.inDailyQuest = false;
						birdData.hunger = 0;
					}
					GoalManager.getInstance().HandleGoal(GoalManager.TYPE.COMPLETE_A_QUEST, 0, int.Parse(data.QuestRairityID), string.Empty);
					data.isQuestCompleted = false;
					data.isQuestStarted = false;
					data.isCurrentQuest = false;
					string rewardStatus = string.Empty;
					if(dailyRewardStatus.Equals(SUCCESS)){
						currentDailyQuestIndex ++;
						rewardStatus = StringsConstants.success;
					}
					else{
						rewardStatus = StringsConstants.failed;
					}
					DialogManager.GetInstance().ShowQuestCompleteDialog(data, true);
					RewardManager.GetInstance().GiveTrueReward(rewards, true, rewardStatus);
					// The index goes past the end after a successful claim of the last daily
					// quest.
					if(currentDailyQuestIndex >= userDailyQuests.Count){
						GoalManager.getInstance().HandleGoal(GoalManager.TYPE.COMPLETE_ALL_DAILY_QUESTS);
					}
					// While the window is still open, only the cap for the next daily quest is
					// recomputed. Once the window has closed, quests are refetched right away to
					// get a new set.
					if(dailyQuestRemainingTime > 0){
						if(GetDailyQuestData() != null){
							dailyQuestDogMaxPoint = GetDailyQuestData().questPoint * DataManager.GetInstanse().userData.configData.questDogPointMaxProcent / 100;
						}
						DialogManager.GetInstance().HideLoadingScreen();
					}
					else{
						DialogManager.GetInstance().ShowLoadingScreen();
						GetInstance().GetUserQuests(DialogManager.GetInstance().HideLoadingScreen);
					}

				});
			};
			// Clearing the stored percentage makes CalculateSuccessProcent compute this quest's
			// value from dogs again instead of returning the saved number.
			data.successProcent = 0;
			AnalyticsManager.instance.LogDailyQuestCompleteEvent (data, currentDailyQuestIndex, rewards, dailyRewardStatus, dailySuccessProcent);
			HttpClientManager.getInstance().CompleteQuest(data.Id, QuestData.DAILY, dailyRewardStatus, request);
		}

		/// <summary>
		/// Removes the dog from the selection and from its requirement slot, then the dialog
		/// recomputes the shown percentage.
		/// </summary>
		public void ClearCurrentSlot(BirdData dogData, int indexRequirment){
			GetInstance().storySelectedDogs.Remove(dogData);
			GameScene.instance.questStoryDialog.selectedDogsByRequarment.Remove(indexRequirment);
			GameScene.instance.questStoryDialog.SetSuccessProcent();
		}
		public void ClearCurrentDailyQuestSlot(BirdData dogData, int indexRequirment){
			GetInstance().dailySelectedDogs.Remove(dogData);
			GameScene.instance.questStoryDialog.selectedDailyDogsByRequarment.Remove(indexRequirment);
			GameScene.instance.questStoryDialog.SetDailySuccessProcent();
		}
		/// <summary>
		/// Quests are fetched only when the level equals one of the two unlock levels; any other
		/// level does nothing.
		/// </summary>
		public void CheckQuestLevel(){
			if(DataManager.GetInstanse().userData.level == DataManager.GetInstanse().userData.configData.questUnlockLevel || DataManager.GetInstanse().userData.level == DataManager.GetInstanse().userData.configData.dailyQuestsUnlockLevel){
				GetUserQuests(null);
			}
		}

		/// <summary>
		/// Random.Range(0, 100) returns 0 to 99, and success needs a roll at most equal to the
		/// percentage. So 0 still succeeds on a roll of 0, and 99 or 100 always succeed.
		/// </summary>
		public List<RewardData> GiveStoryReward(QuestData data){
			List<RewardData> rewardDatas = data.failureRewards;
			storyRewardStatus = FAILURE;
			int randomSuccess = UnityEngine.Random.Range(0, 100);
			if(randomSuccess <= storyQuestSuccessProcent){
				rewardDatas = data.successRewards;
				storyRewardStatus = SUCCESS;
			}
			return rewardDatas;

		}
		/// <summary>
		/// Follows the same roll rule as GiveStoryReward, but reads and writes the daily fields
		/// through GetInstance().
		/// </summary>
		public List<RewardData> GiveDailyReward(QuestData data){
			List<RewardData> rewardDatas = data.failureRewards;
			GetInstance().dailyRewardStatus = FAILURE;
			int randomSuccess = UnityEngine.Random.Range(0, 100);
			if(randomSuccess <= GetInstance().dailySuccessProcent){
				rewardDatas = data.successRewards;
				GetInstance().dailyRewardStatus = SUCCESS;
			}
			return rewardDatas;
		}
		/// <summary>
		/// A stored successProcent above 0 is returned as is. Otherwise each selected dog's
		/// trainPoint is scaled by 0.33 for a gene mismatch, 0.33 for a level below the
		/// requirement, and 0.33 or 2 for lower or higher rarity, then capped when there are
		/// several requirements. The sum becomes ceil(100 * sum / questPoint), limited to 100.
		/// </summary>
		public int CalculateSuccessProcent(List<BirdData> sDogs, QuestData questData, bool isStoryQuest){

			int questTitalPointWithDog = 0; //includes level and gene issues. without sdog count is zero
			if(questData.successProcent > 0){
				questTitalPointWithDog = questData.successProcent;
			}
			else{
				float finalPointWithDog = 0; //includes level and gene issues. without sdog count is zero
				float tempPointWithDog;
				QuestData.QuestInputReqData reqData;
				QuestStorySelectedItem selectedDog = null;
				for(int i = 0; i < sDogs.Count; i ++){
					if(isStoryQuest){
						selectedDog = GameScene.instance.questStoryDialog.GetStorySelectedItemByDogData(sDogs[i]);
					}
					else{
						selectedDog = GameScene.instance.questStoryDialog.GetDailySelectedItemByDogData(sDogs[i]);
					}
					if(selectedDog != null){
						// The requirement comes from the slot index stored on the dialog item.
						// Dogs without an item in the dialog add nothing.
						reqData = questData.questInputRequirments[selectedDog.indexRequirment];
						if(selectedDog != null && selectedDog.isSelected){
							if(selectedDog.dogData.geneId == reqData.geneId){
								tempPointWithDog = selectedDog.dogData.trainPoint;
								selectedDog.ShowRequirementDogGreen();
								geneMismatch = false;
							}
							else{
								tempPointWithDog = selectedDog.dogData.trainPoint * 0.33f;
								selectedDog.ShowRequirementDogRed();
								geneMismatch = true;
							}

							// The dog's level is a string and is parsed here; int.Parse throws if
							// it is not numeric.
							if(int.Parse(selectedDog.dogData.level) < reqData.level){
								tempPointWithDog *= 0.33f;
								selectedDog.ShowRequirementLevelRed();
								levelMismatch = true;
							}
							else{
								selectedDog.ShowRequirementLevelGreen();
								levelMismatch = false;
							}
							if(selectedDog.dogData.rarityID < reqData.rarityId){
								tempPointWithDog *= 0.33f;
								selectedDog.ShowRequirementStarRed();
							}
							else if(selectedDog.dogData.rarityID > reqData.rarityId){
								tempPointWithDog *= 2;
								selectedDog.ShowRequirementStarGreen();
							}
							else{
								selectedDog.ShowRequirementStarGreen();
							}
							// For example, trainPoint 50 with a higher rarity gives 100. With cap
							// 80 and requirmentPoint 60 the dog counts 80, but a requirmentPoint
							// of 90 would set it to 90. A single-requirement quest skips this cap.
							if(questData.questInputRequirments.Count > 1){
								if(isStoryQuest){
									if(tempPointWithDog > storyQuestDogMaxPoint){
										if(reqData.requirmentPoint > storyQuestDogMaxPoint){
											tempPointWithDog = reqData.requirmentPoint;
										}
										else{
											tempPointWithDog = storyQuestDogMaxPoint;
										}
									}
								}
								else{
									if(tempPointWithDog > dailyQuestDogMaxPoint){
										if(reqData.requirmentPoint > dailyQuestDogMaxPoint){
											tempPointWithDog = reqData.requirmentPoint;
										}
										else{
											tempPointWithDog = dailyQuestDogMaxPoint;
										}
									}
								}
							}
							finalPointWithDog += (tempPointWithDog);
						}
					}
				}
				// Float division before the ceiling. For example, dogs summing 160 on questPoint
				// 200 give 80.
				questTitalPointWithDog = (int)Math.Ceiling(100 *  finalPointWithDog / questData.questPoint);
				if(questTitalPointWithDog > 100){
					questTitalPointWithDog = 100;
				}
			}
			return questTitalPointWithDog;
		}
		/// <summary>
		/// Only the story selection is cleared; the daily selection is left untouched.
		/// </summary>
		public void ResetAllData(){
			QuestData storyQuest = GetInstance().GetStoryQuestData();
			if(storyQuest != null && storyQuest.TimeRemaining == 0 && !storyQuest.isQuestStarted && !storyQuest.isQuestCompleted){
				GetInstance().storySelectedDogs.Clear();
			}
		}

		/// <summary>
		/// Marks each selected story dog as in a quest. Dogs in the scene are hidden, their
		/// currency claimed and blocked, and their cage synced. For dogs not in the scene, the
		/// stored collected amount goes straight into coins and is zeroed.
		/// </summary>
		public void DisableDogsForQuest(){
			for(int i = 0; i < storySelectedDogs.Count; i++){
				storySelectedDogs[i].inQuest = true;
				GameObject gameObj = gameScene.getBirdById(storySelectedDogs[i].userBirdId);
				if(gameObj != null){
					gameObj.SetActive(false);
					if(gameObj.GetComponent<CurrencyCollector>() != null){
						gameObj.GetComponent<CurrencyCollector>().ClaimAndBlock();
					}
					GameScene.instance.callSyncCage();
				}
				else{
					BirdData birdData = DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(storySelectedDogs[i].userBirdId.ToString());
					ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, (int)birdData.collectedAmount, false);
					birdData.collectedAmount = 0;
					HttpClientManager.getInstance().userCageId = birdData.cageId.ToString();
					GameScene.instance.CallSyncCageById(HttpClientManager.getInstance().userCageId);
				}
			}
		}

		/// <summary>
		/// For example, index 2 in a five-quest chapter gives "3 / 5".
		/// </summary>
		public string GetCurrentStateInChapter(){
			return (currentStoryQuestIndex + 1) + " / " + userStoryQuests.Count;
		}

		/// <summary>
		/// With no current daily quest (index -1), the result reads "0 / n".
		/// </summary>
		public string GetCurrentDailyStateInChapter(){
			return (currentDailyQuestIndex + 1) + " / " + userDailyQuests.Count;
		}

		public string GetCurrentChapter(){
			return StringsConstants.chapter + " " + currentChapter + " : " + GetStoryQuestData().chapterName;
		}

		/// <summary>
		/// Returns null once the index passes the end of the list, as after the final chapter is
		/// finished.
		/// </summary>
		public QuestData GetStoryQuestData () {
			QuestData currQuestData = null;
			if(currentStoryQuestIndex < userStoryQuests.Count){
				currQuestData = userStoryQuests[currentStoryQuestIndex];
			}
 			return currQuestData;
		}

		/// <summary>
		/// As a side effect, the returned quest is flagged current again. This restores the flag
		/// that ClaimDailyQuest clears when a failed claim leaves the index unchanged.
		/// </summary>
		public QuestData GetDailyQuestData () {
			QuestData currQuestData = null;
			if(currentDailyQuestIndex != -1 && currentDailyQuestIndex < userDailyQuests.Count){
				currQuestData = userDailyQuests[currentDailyQuestIndex];
				currQuestData.isCurrentQuest = true;
			}
			return currQuestData;
		}
		/// <summary>
		/// Uses currentQuestChapterOnLoading as the index into the prologue list and does nothing
		/// when it is out of range. The bundle name, version and type are read with defaults and
		/// passed to the download.
		/// </summary>
		private void ProcessPrologue(List<object> prologueList){
			if(DataManager.GetInstanse().userData.currentQuestChapterOnLoading < prologueList.Count){
				IDictionary jsonObj = (IDictionary)prologueList[DataManager.GetInstanse().userData.currentQuestChapterOnLoading];
				string bundleName = Util.OptString(jsonObj, "bundle_name", null);
				int bundleVersion = Util.OptInt(jsonObj, "bundle_version", 0);
				string bundleType = Util.OptString(jsonObj, "bundle_type", null);
				AssetBundleManager.GetInstance().Download(bundleName, bundleVersion, bundleType);
			}
		}
	}
}
