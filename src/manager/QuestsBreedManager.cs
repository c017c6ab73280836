using System.Collections.Generic;
using data;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// Breeding from the quest dialog: the two dogs selected for breeding, the nest they breed in
	/// and the nests' cool-downs.
	/// </summary>
	public class QuestsBreedManager
	{
		public class NestData
		{
			public long remainingCoolDownTime;
		}

		private static QuestsBreedManager instance;

		public List<BirdData> breedSelectedDogs = new List<BirdData>();

		/// <summary>Nest id -> its state between breedings.</summary>
		public Dictionary<string, NestData> nestsDatas = new Dictionary<string, NestData>();

		/// <summary>The gene the puppy of the selected pair gets.</summary>
		public int childGeneId;

		/// <summary>The roulette tier chosen for the breeding (WheelSelectDialog).</summary>
		public int wheelIndex;

		private Nest currentNest;

		public static QuestsBreedManager GetInstance()
		{
			if (instance == null)
			{
				instance = new QuestsBreedManager();
			}
			return instance;
		}

		/// <summary>The room's nest.</summary>
		public Nest nest
		{
			get
			{
				if (currentNest == null)
				{
					currentNest = Object.FindObjectOfType<Nest>();
				}
				return currentNest;
			}
		}

		/// <summary>Drops the selected dogs that are not breeding yet.</summary>
		public void ClearForBreedingTab()
		{
			breedSelectedDogs.RemoveAll(dog => !dog.isBreeding);
		}

		public void InitBreeding()
		{
			if (breedSelectedDogs.Count != 2)
			{
				return;
			}
			foreach (BirdData dog in breedSelectedDogs)
			{
				dog.isBreeding = true;
			}
			SetChildGeneAndRouletteTile();
			AnalyticsManager.instance.LogCreaturesBreedEvent(breedSelectedDogs[0], breedSelectedDogs[1], "quest", childGeneId.ToString());
		}

		/// <summary>The selected pair's train points, which pick the reachable roulette tiers.</summary>
		public int trainPoint
		{
			get { return (int)CalculateBreedingPoint(); }
		}

		/// <summary>Both dogs' train points together.</summary>
		public float CalculateBreedingPoint()
		{
			float points = 0;
			foreach (BirdData dog in breedSelectedDogs)
			{
				points += dog.trainPoint;
			}
			return points;
		}

		/// <summary>
		/// The puppy gets the gene of the shop dog bred from the two parents' genes, in either
		/// order; without one it takes the first parent's gene.
		/// </summary>
		public void SetChildGeneAndRouletteTile()
		{
			int first = breedSelectedDogs[0].geneId;
			int second = breedSelectedDogs[1].geneId;
			childGeneId = first;
			foreach (ShopBirdData shopDog in ShopDataManager.GetInstance().allShopBirds)
			{
				if ((shopDog.fatherGeneId == first && shopDog.motherGeneId == second) || (shopDog.fatherGeneId == second && shopDog.motherGeneId == first))
				{
					childGeneId = shopDog.geneId;
					break;
				}
			}
		}

		/// <summary>Ends the breeding at once for its price in feathers.</summary>
		public void SpeedUpBreedClick()
		{
			if (breedSelectedDogs.Count == 0)
			{
				return;
			}
			long remaining = breedSelectedDogs[0].breedTime;
			int price = Util.CalculateSpeedUpFeatherBasedOnRemainingTime(remaining);
			if (DataManager.GetInstanse().userData.feather < price)
			{
				DialogManager.GetInstance().ShowBuyFeatherDialog();
				return;
			}
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, -price);
			foreach (BirdData dog in breedSelectedDogs)
			{
				dog.breedTime = 0;
			}
			AnalyticsManager.instance.LogSpeedUpEvent(AnalyticsManager.EVENT_BREED_SPEED_UP, price, remaining);
		}

		/// <summary>Takes the puppy of a finished breeding: the parents are free again.</summary>
		public void ClaimBreed()
		{
			if (breedSelectedDogs.Count != 2 || breedSelectedDogs[0].breedTime > 0)
			{
				return;
			}
			foreach (BirdData dog in breedSelectedDogs)
			{
				dog.isBreeding = false;
			}
			breedSelectedDogs.Clear();
			DialogManager.GetInstance().ShowBreedCompleteDialog(nest);
			GameScene.instance.callSyncCage();
		}
	}
}
