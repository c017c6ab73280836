using System;
using System.Collections;
using System.Collections.Generic;
using data;
using UnityEngine;

namespace manager
{
	/// <summary>
	/// Credits rewards (quest, offer, chest and daily rewards) to the player by their type.
	/// </summary>
	public class RewardManager
	{
		public static readonly string TYPE_COIN = "coin";
		public static readonly string TYPE_DIAMOND = "diamond";
		public static readonly string TYPE_FOOD = "food";
		public static readonly string TYPE_BONE = "bone";
		public static readonly string TYPE_EXP = "exp";
		public static readonly string TYPE_CARD = "card";
		public static readonly string TYPE_CHEST = "chest";
		public static readonly string TYPE_ITEM = "item";
		public static readonly string TYPE_CREATURE = "creature";

		private static RewardManager instance;

		public static RewardManager GetInstance()
		{
			if (instance == null)
			{
				instance = new RewardManager();
			}
			return instance;
		}

		public void AddAllRewardsAndSync(List<RewardData> rewards)
		{
			GiveTrueReward(rewards, true, string.Empty);
		}

		/// <summary>
		/// Credits every reward; with sync the room is saved to the server afterwards. onGiven runs
		/// once all rewards are credited.
		/// </summary>
		public void GiveTrueReward(List<RewardData> rewards, bool sync, string rewardStatus, Action onGiven = null)
		{
			if (rewards != null)
			{
				foreach (RewardData reward in rewards)
				{
					GiveReward(reward);
				}
				Debug.Log("Rewards given (" + rewards.Count + ") " + rewardStatus);
			}
			if (sync && GameScene.instance != null)
			{
				GameScene.instance.callSyncCage();
			}
			if (onGiven != null)
			{
				onGiven();
			}
		}

		/// <summary>
		/// Gives the player a dog of the shop's kind birdId that the caller has paid for: the server
		/// adds it to the current cage and it comes into the room, then goes to onDogReady.
		/// </summary>
		public void AddCreature(string birdId, Action<GameObject> onDogReady = null)
		{
			int gender = UnityEngine.Random.Range(0, 2);
			string name = gender == 0 ? LocalizationManager.instance.GetDogFemaleName() : LocalizationManager.instance.GetDogMaleName();
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += response => GameScene.instance.RunOnMainThread(() =>
			{
				BirdData dogData = new BirdData((IDictionary)((IDictionary)response)["parrot"]);
				GameScene.instance.AddBirdByDataWithResourceDownload(dogData, onDogReady ?? (dog => { }), true);
			});
			HttpClientManager.getInstance().AddCreature(birdId, name, gender, BirdData.egg, DataManager.GetInstanse().GetUserCurCage().userCageId, request);
		}

		/// <summary>
		/// Adds experience; each step of the level table it reaches is a level up, with its dialog
		/// and the menu's buttons of the new level. The HUD shows the experience within the level.
		/// </summary>
		private void AddExperience(int count)
		{
			UserData userData = DataManager.GetInstanse().userData;
			userData.experience += count;
			// The table's last step has no level after it.
			while (userData.level < userData.configData.leveling.Length - 1 && userData.experience >= userData.configData.leveling[userData.level])
			{
				userData.LevelUp();
				DialogManager.GetInstance().ShowLevelUpDialog(StringsConstants.levelup_title, StringsConstants.levelup_desc, userData.level.ToString(), StringsConstants.ok, DialogManager.GetInstance().HideLevelUp);
				GameScene.instance.menuDialogScript.SetFriendButtonMode();
				GameScene.instance.menuDialogScript.SetCageButtonMode();
				GameScene.instance.menuDialogScript.BlockButtonsByLevel();
			}
			GameScene.instance.setExp(userData.experience, userData.configData.leveling[userData.level], userData.configData.leveling[userData.level - 1], userData.level);
		}

		private void GiveReward(RewardData reward)
		{
			int count = reward.valueObject.count;
			if (reward.type == TYPE_COIN)
			{
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, count);
			}
			else if (reward.type == TYPE_DIAMOND)
			{
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, count);
			}
			else if (reward.type == TYPE_FOOD)
			{
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, count);
			}
			else if (reward.type == TYPE_BONE)
			{
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_BONE, count);
			}
			else if (reward.type == TYPE_EXP)
			{
				AddExperience(count);
			}
			else if (reward.type == TYPE_CARD)
			{
				CardData card = ShopDataManager.GetInstance().GetCardById(reward.valueObject.id).Clone();
				card.count = count;
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_CARD, card);
			}
			else if (reward.type == TYPE_CHEST)
			{
				ChestData chest = ChestManager.GetInstance().GetChestDataById(reward.valueObject.id);
				if (chest != null)
				{
					ChestManager.GetInstance().AddChest(chest, Math.Max(1, count), 0);
				}
			}
		}
	}
}
