using System.Collections;
using System.Collections.Generic;
using data;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// The player's reward chests (packs): how many of each are held, buying, claiming and opening.
	/// </summary>
	public class ChestManager
	{
		public static readonly string OPEN_MODE = "open";
		public static readonly string ADD_MODE = "add";
		public static readonly string BUY_MODE = "buy";
		public static readonly string WATCH_MODE = "watch";

		/// <summary>How the rewards dialog of the next opened chest is queued.</summary>
		public static string DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
		public static bool DATA_INITED;
		public static bool SEND_GET_CHESTS_REQUEST = true;
		/// <summary>True when the chest being opened was paid for.</summary>
		public static bool CHEST_BOUGHT;

		private static ChestManager instance;

		/// <summary>Chest id -> how many of that chest the player holds.</summary>
		public Dictionary<int, RewardData.RewardValue> userChestCount = new Dictionary<int, RewardData.RewardValue>();

		/// <summary>The shop entry whose chest was used last.</summary>
		public FlingerItem clickedFlingerItem;

		public static ChestManager GetInstance()
		{
			if (instance == null)
			{
				instance = new ChestManager();
			}
			return instance;
		}

		/// <summary>The chests the player holds, as his data has them (chest_id, count).</summary>
		public void Init(object userChestsJson)
		{
			userChestCount.Clear();
			foreach (IDictionary chest in (IList)userChestsJson)
			{
				RewardData.RewardValue held = new RewardData.RewardValue();
				held.id = Util.OptInt(chest, "chest_id", 0);
				held.count = Util.OptInt(chest, "count", 0);
				userChestCount.Add(held.id, held);
			}
		}

		public ChestData GetChestDataById(int id)
		{
			foreach (ChestData chest in ShopDataManager.GetInstance().chests)
			{
				if (chest.id == id)
				{
					return chest;
				}
			}
			return null;
		}

		/// <summary>Adds count chests to the player's stock and opens openCount of them.</summary>
		public void AddChest(ChestData chestData, int count, int openCount)
		{
			RewardData.RewardValue held;
			if (!userChestCount.TryGetValue(chestData.id, out held))
			{
				held = new RewardData.RewardValue();
				held.id = chestData.id;
				userChestCount.Add(chestData.id, held);
			}
			held.count += count;
			// A held chest shows in the shop with its Open button.
			chestData.userChestId = chestData.id;
			for (int i = 0; i < openCount; i++)
			{
				OpenChest(chestData);
			}
			CHEST_BOUGHT = false;
		}

		public void AddFreeChest(ChestData chestData, int count)
		{
			AddChest(chestData, count, 0);
		}

		/// <summary>Pays the chest's price (nothing for a watched one) and opens it.</summary>
		public void BuyChest(ChestData chestData)
		{
			UserData userData = DataManager.GetInstanse().userData;
			int price = chestData.currontMode == WATCH_MODE ? 0 : chestData.price;
			if (chestData.priceCurrency == ChestData.CURRENCY_DIMOND)
			{
				if (userData.feather < price)
				{
					DialogManager.GetInstance().ShowBuyFeatherDialog();
					return;
				}
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, -price);
			}
			else
			{
				if (userData.coin < price)
				{
					Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
					return;
				}
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, -price);
			}
			CHEST_BOUGHT = price > 0;
			AddChest(chestData, 1, 1);
		}

		/// <summary>Opens one held chest: the pack dialog shows its rewards and credits them.</summary>
		public void OpenChest(ChestData chestData)
		{
			RewardData.RewardValue held;
			if (!userChestCount.TryGetValue(chestData.id, out held) || held.count <= 0)
			{
				return;
			}
			held.count--;
			if (held.count == 0)
			{
				userChestCount.Remove(chestData.id);
				chestData.userChestId = -1;
			}
			List<RewardData> rewards = new List<RewardData>(chestData.rewardList);
			AnalyticsManager.instance.LogEventPackBuy(chestData, rewards);
			DialogManager.GetInstance().ShowPackDialog(rewards, DIALOG_MODE);
			// The chest's cell in the shop shows what is left held.
			if (chestData.flingerItem != null)
			{
				chestData.flingerItem.InitFlingerItem(chestData, chestData.flingerItem.index);
			}
		}
	}
}
