using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using data;
using MiniJSON;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// Counts the player's progress towards the goals: every goal-relevant action is reported with
	/// its goal type, an amount and the value it concerns (a gene, a level, a rarity...).
	/// </summary>
	public class GoalManager
	{
		public static class TYPE
		{
			public const int CLAIM_COIN = 1;
			public const int SPEND_COIN = 2;
			public const int BUY_CARD = 3;
			public const int USE_CARDS_FOR_UPGRADE = 4;
			public const int CLAIM_FOOD_FROM_OVEN = 5;
			public const int ADD_A_QUEST = 20;
			public const int COMPLETE_A_QUEST = 21;
			public const int COMPLETE_ALL_QUEST = 22;
			public const int COMPLETE_A_CHAPTER = 23;
			public const int COMPLETE_ALL_DAILY_QUESTS = 24;
			public const int GENE_IN_ROOM = 37;
		}

		/// <summary>
		/// The goal path that leads to the room list.
		/// </summary>
		public static readonly string CATEGORY_CAGE = "scene.cage";

		public static bool isInitialized;

		private static GoalManager instance;

		private static readonly HttpClient client = new HttpClient();

		public List<GoalData> currentGoals = new List<GoalData>();

		private readonly Dictionary<string, long> progress = new Dictionary<string, long>();

		private bool goalIconAnimating;

		public static GoalManager getInstance()
		{
			if (instance == null)
			{
				instance = new GoalManager();
				isInitialized = true;
			}
			return instance;
		}

		/// <summary>
		/// Adds amount (at least one occurrence) to the progress of goal type for the given value
		/// and parameter, and returns the new progress.
		/// </summary>
		public long HandleGoal(int type, int amount = 0, int value = 0, string parameter = "")
		{
			string key = type + ":" + value + ":" + parameter;
			long current;
			progress.TryGetValue(key, out current);
			current += Math.Max(1, amount);
			progress[key] = current;
			// The current goals of this type (for this value, or for any) count it too; one that
			// reaches its count is complete and waits for its claim.
			foreach (GoalData goal in currentGoals)
			{
				if (goal.Type == type && (goal.Value == 0 || goal.Value == value) && goal.Status != GoalData.STATUS_COMPLETED && goal.Status != GoalData.STATUS_CLAIMED)
				{
					goal.CurCount = Math.Min(goal.Count, goal.CurCount + Math.Max(1, amount));
					if (goal.CurCount >= goal.Count)
					{
						goal.Status = GoalData.STATUS_COMPLETED;
						DialogManager.GetInstance().ShowGoalCompleteDialog(goal);
					}
					DbAdapter.GetInstance().CreateOrUpdateGoal(goal);
				}
			}
			return current;
		}

		/// <summary>
		/// Loads the goals from the goals file, which is downloaded again only for a new goal
		/// version of the config.
		/// </summary>
		public void LoadGoals()
		{
			int version = DataManager.GetInstanse().userData.configData.goalVersion;
			if (PreferenceManager.getInstance().GetGoalVersion() == version && File.Exists(UtilConstants.GOAL_DATA_FILE_PATH))
			{
				InitGoals(File.ReadAllText(UtilConstants.GOAL_DATA_FILE_PATH));
				return;
			}
			string url = HttpClientManager.ServerUrl(UtilConstants.GOAL_DATA_URL);
			Task.Run(async () =>
			{
				try
				{
					string goals = await client.GetStringAsync(url);
					Directory.CreateDirectory(UtilConstants.GOAL_DATA_PATH);
					File.WriteAllText(UtilConstants.GOAL_DATA_FILE_PATH, goals);
					GlobalScene.instance.RunOnMainThread(() =>
					{
						PreferenceManager.getInstance().SetGoalVersion(version);
						InitGoals(goals);
					});
				}
				catch (Exception e)
				{
					Debug.LogError("Download of " + url + " failed: " + e.Message);
				}
			});
		}

		/// <summary>
		/// The current goals: those of the file that the player has not claimed (on the server or
		/// here), with the texts' titles and the stored progress.
		/// </summary>
		private void InitGoals(string goalsJson)
		{
			UserData userData = DataManager.GetInstanse().userData;
			userData.GetClaimedGoasIds();
			currentGoals.Clear();
			foreach (object goalJson in (IList)Json.Deserialize(goalsJson))
			{
				GoalData goal = new GoalData((IDictionary)goalJson);
				if (userData.claimedGoalsIds != null && Array.IndexOf(userData.claimedGoalsIds, (long)goal.Id) >= 0)
				{
					continue;
				}
				string title = LocalizationManager.instance.GetGoalTitleById(goal.Id);
				if (title != string.Empty)
				{
					goal.Title = title;
					goal.Description = LocalizationManager.instance.GetGoalDescriptionById(goal.Id);
				}
				DbAdapter.GetInstance().ReadGoal(goal);
				if (goal.Status != GoalData.STATUS_CLAIMED)
				{
					currentGoals.Add(goal);
				}
			}
		}

		public void ClaimCoin(int amount, int geneId)
		{
			HandleGoal(TYPE.CLAIM_COIN, amount, geneId);
		}

		public void SpendCoin(int amount)
		{
			HandleGoal(TYPE.SPEND_COIN, amount);
		}

		public void BuyCard(int count, int geneId)
		{
			HandleGoal(TYPE.BUY_CARD, count, geneId);
		}

		public void UseCardsForUpgrade(int count, int geneId)
		{
			HandleGoal(TYPE.USE_CARDS_FOR_UPGRADE, count, geneId);
		}

		public void ClaimFoodFromOven(int food)
		{
			HandleGoal(TYPE.CLAIM_FOOD_FROM_OVEN, food);
		}

		/// <summary>
		/// Counts the dogs of each gene in the room in use again, for the goals about a room's dogs.
		/// </summary>
		public void UpdateCurrentCageGoals(CageData cage)
		{
			Dictionary<int, long> genes = new Dictionary<int, long>();
			foreach (BirdData dog in cage.birdDataList)
			{
				long count;
				genes.TryGetValue(dog.geneId, out count);
				genes[dog.geneId] = count + 1;
			}
			foreach (KeyValuePair<int, long> gene in genes)
			{
				progress[TYPE.GENE_IN_ROOM + ":" + gene.Key + ":" + DataManager.GetInstanse().userData.cages.IndexOf(cage)] = gene.Value;
			}
		}

		/// <summary>
		/// Drops the claimed goals (claimed or skipped) from the current goals.
		/// </summary>
		public void UpdateCurrentGoals()
		{
			currentGoals.RemoveAll(goal => goal.Status == GoalData.STATUS_CLAIMED);
		}

		/// <summary>
		/// The current goals, without the completed ones waiting for their claim unless asked.
		/// </summary>
		public List<GoalData> GetCurrentGoals(bool includeCompleted)
		{
			return currentGoals.FindAll(goal => includeCompleted || goal.Status != GoalData.STATUS_COMPLETED);
		}

		public int GetCurrentGoalsCount()
		{
			return currentGoals.Count;
		}

		public string GetCurrentGoalsAsString()
		{
			List<string> ids = new List<string>();
			foreach (GoalData goal in currentGoals)
			{
				ids.Add(goal.Id.ToString());
			}
			return string.Join(",", ids);
		}

		public void StartGoalIconAnimation()
		{
			goalIconAnimating = true;
		}

		public void StopGoalIconAnimation()
		{
			goalIconAnimating = false;
		}
	}
}
