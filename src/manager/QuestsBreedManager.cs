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

		private Timer breedTimer;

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

		/// <summary>
		/// The pair breeds for the longer of the parents' breed periods, sitting in the room's nest.
		/// </summary>
		public void InitBreeding()
		{
			if (breedSelectedDogs.Count != 2)
			{
				return;
			}
			long breedPeriod = System.Math.Max(breedSelectedDogs[0].breedPeriod, breedSelectedDogs[1].breedPeriod);
			foreach (BirdData dog in breedSelectedDogs)
			{
				dog.isBreeding = true;
				dog.breedTime = breedPeriod;
			}
			BreedInNest();
			// The breed place is the room's index.
			AnalyticsManager.instance.LogCreaturesBreedEvent(breedSelectedDogs[0], breedSelectedDogs[1], DataManager.GetInstanse().userData.curCage.ToString(), childGeneId.ToString());
		}

		/// <summary>
		/// The breeding that the player's data holds at the start goes on in the nest.
		/// </summary>
		public void ResumeBreeding()
		{
			breedSelectedDogs = DataManager.GetInstanse().GetAllDogs().FindAll(dog => dog.isBreeding);
			if (breedSelectedDogs.Count == 2)
			{
				BreedInNest();
			}
		}

		/// <summary>
		/// The pair sits in the room's nest and its time runs.
		/// </summary>
		private void BreedInNest()
		{
			foreach (BirdData dog in breedSelectedDogs)
			{
				// A parent in the room walks to the nest.
				GameObject dogObject = GameScene.instance.getBirdById(dog.userBirdId);
				if (dogObject != null)
				{
					DogAI dogAI = dogObject.GetComponent<DogAI>();
					dogAI.Interrupt(dogAI.GetInterruptionByType<BreedInterruption>());
				}
			}
			nest.firstDogData = breedSelectedDogs[0];
			nest.secondDogData = breedSelectedDogs[1];
			SetChildGeneAndRouletteTile();
			if (breedTimer == null)
			{
				breedTimer = new Timer(1, true, true);
				breedTimer.completeTimerHandler += CountBreedTime;
			}
			GameScene.instance.AddUpdateable(breedTimer);
		}

		private void CountBreedTime()
		{
			foreach (BirdData dog in breedSelectedDogs)
			{
				if (dog.isBreeding && dog.breedTime > 0)
				{
					dog.breedTime--;
				}
			}
			// The views that show the breeding follow its time.
			GameScene.instance.questStoryDialog.InitBreedTimeState();
			GameScene.instance.questStoryDialog.DrawBreedSpeedupButtonState();
			if (GameScene.instance.nestPropetiesDialogScript.IsOpen)
			{
				GameScene.instance.nestPropetiesDialogScript.drawBreedingNestStatusContainers();
			}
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
				// A parent in the room ends its breed interruption and leaves the nest.
				GameObject dogObject = GameScene.instance.getBirdById(dog.userBirdId);
				if (dogObject != null)
				{
					dogObject.GetComponent<DogAI>().GetInterruptionByType<BreedInterruption>().ActionComplete();
				}
			}
			breedSelectedDogs.Clear();
			nest.firstDogData = null;
			nest.secondDogData = null;
			// The puppy is the carousel's prize: a dog of the child's gene.
			CreateCarousel.geneId = childGeneId.ToString();
			CreateCarousel.rewardCount = 1;
			foreach (ShopBirdData shopDog in ShopDataManager.GetInstance().allShopBirds)
			{
				if (shopDog.geneId == childGeneId)
				{
					CreateCarousel.dogId = int.Parse(shopDog.birdId);
					break;
				}
			}
			DialogManager.GetInstance().ShowBreedCompleteDialog(nest);
			GameScene.instance.callSyncCage();
		}
	}
}
