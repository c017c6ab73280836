using System.Collections.Generic;
using data;
using manager;
using UnityEngine;

/// <summary>
/// Holds the signed-in player's data and the loaded dog objects, with lookups over the player's
/// cages and the game config.
/// </summary>
public class DataManager
{
	private static DataManager instance;

	public UserData userData;

	public List<GameObject> birdObjects = new List<GameObject>();

	/// <summary>
	/// Animation clips of each animation base, applied to every dog of that base.
	/// </summary>
	public Dictionary<string, Object[]> anim = new Dictionary<string, Object[]>();

	/// <summary>
	/// The loaded pictures of each shop pack, by pack id (DataLoader.DownloadItemsResources).
	/// </summary>
	public Dictionary<string, List<Texture>> itemsTextureList = new Dictionary<string, List<Texture>>();

	public string birdPackPath = Application.persistentDataPath + "/birds";

	public static DataManager GetInstanse()
	{
		if (instance == null)
		{
			instance = new DataManager();
		}
		return instance;
	}

	public CageData GetUserCurCage()
	{
		return userData.cages[userData.curCage];
	}

	public CageData GetCageByUserCageId(string userCageId)
	{
		return userData.getCageDataByUserCageId(userCageId);
	}

	public List<BirdData> GetAllDogs()
	{
		List<BirdData> dogs = new List<BirdData>();
		for (int i = 0; i < userData.cages.Count; i++)
		{
			dogs.AddRange(userData.cages[i].birdDataList);
		}
		return dogs;
	}

	/// <summary>
	/// The player's dogs in the rooms with the given gene, in room order.
	/// </summary>
	public List<BirdData> GetDogsListByGeneId(int geneId)
	{
		return GetAllDogs().FindAll(dog => dog.geneId == geneId);
	}

	public int GetDogsCountByID(string birdId)
	{
		int count = 0;
		foreach (BirdData dog in GetAllDogs())
		{
			if (dog.birdId.Equals(birdId))
			{
				count++;
			}
		}
		return count;
	}

	public BirdData GetDogDataByUserBirdIdFromAllList(string userBirdId)
	{
		foreach (BirdData dog in GetAllDogs())
		{
			if (dog.userBirdId.Equals(userBirdId))
			{
				return dog;
			}
		}
		return null;
	}

	public CageLevelData GetCageLevelData(int cageId)
	{
		foreach (CageLevelData cageLevelData in userData.configData.cageLevelsList)
		{
			if (cageLevelData.cageId == cageId)
			{
				return cageLevelData;
			}
		}
		return null;
	}

	/// <summary>
	/// The upgrade step of a cage kind at a level, or null past its last level.
	/// </summary>
	public CageUpgrade GetCageUpgradeData(int level, int cageId)
	{
		CageLevelData cageLevelData = GetCageLevelData(cageId);
		if (cageLevelData != null)
		{
			foreach (CageUpgrade cageUpgrade in cageLevelData.cageUpgradeList)
			{
				if (cageUpgrade.level == level)
				{
					return cageUpgrade;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// What unlocking a dog gives: its card.
	/// </summary>
	public List<RewardData> GetCardUnlockReward(FlingerItemData petData)
	{
		List<RewardData> rewards = new List<RewardData>();
		CardData card = ShopDataManager.GetInstance().GetCardById(petData.cardId);
		if (card != null)
		{
			// One card, as the unlock gives it; the catalogue's card counts none.
			card = card.Clone();
			card.count = 1;
			rewards.Add(new RewardData(card));
		}
		return rewards;
	}

	/// <summary>
	/// Offers today's reward (the day in lastClaimedRewardDay) in the daily reward dialog, with the
	/// seven days' cards; the dialog claims it.
	/// </summary>
	public void GiveDailyReward()
	{
		DialogManager.GetInstance().ShowRewardDialog(GameScene.instance.dailyRewardDialog, Dialog.MODE_TYPE_QUEUE_LAST, userData.dailyRewardsList, false);
	}
}
