using System.Collections;
using manager;
using util;

namespace data
{
	/// <summary>
	/// One of the user's dogs, read from a "user_parrots" entry of a cage (the server keeps the
	/// old "parrot" key names).
	/// </summary>
	public class BirdData : GlobalData, FlingerItemData
	{
		public static readonly string egg = "egg";
		public static readonly string teenage = "teenage";
		public static readonly string adult = "adult";
		public static readonly int female = 0;
		public static readonly int male = 1;
		public static readonly int DOG_ADULT_LEVEL = 5;

		public string userBirdId;
		public string name;
		public string level;
		public string age;
		public int gender;
		public string specie;
		public string specieName;
		public string geneName;
		public string title;
		public string description;
		public int geneId;
		public int fatherGeneId;
		public int motherGeneId;
		public int rarityID;
		public int tokenId;
		public int cageId;
		public string economyType;
		public string behavior;
		public string animationBase;
		public string dogTextureName;
		public float hunger;
		/// <summary>
		/// The food a meal of this dog takes from a feeder.
		/// </summary>
		public float eatValue;
		public float happy;
		public int maxValue;
		public int maxValueHappy;
		public bool hasMood;
		public int currentLevelFood;
		public int trainPoint;
		public int capacity;
		public long breedPeriod;
		/// <summary>
		/// Seconds of breeding left.
		/// </summary>
		public long breedTime;
		/// <summary>
		/// Seconds a bred puppy stays in the basket (egg) before it grows up.
		/// </summary>
		public long eggPeriod;
		/// <summary>
		/// Seconds left until the puppy grows up and can leave the basket.
		/// </summary>
		public long ageChangeTimeSeconds;
		/// <summary>
		/// Seconds a dog rests after breeding before it can breed again.
		/// </summary>
		public long breedRestPeriod;
		/// <summary>
		/// Seconds of rest after breeding left.
		/// </summary>
		public long breedRestTime;
		public bool onlyDogObject;
		public bool isPausedTimer;
		public bool inQuest;
		public bool inDailyQuest;
		public bool isBreeding;
		public bool isBusket;
		public RewardData sellReward;
		public IDictionary actionsList;
		public IDictionary curActionsList;
		private IDictionary curActionsJson;

		public string birdId { get; set; }

		public string Url { get; set; }

		public string Path { get; set; }

		public int cardId { get; set; }

		public BirdData(IDictionary json)
		{
			userBirdId = Util.OptString(json, "user_parrot_id", string.Empty);
			birdId = Util.OptString(json, "parrot_id", string.Empty);
			name = Util.OptString(json, "name", string.Empty);
			level = Util.OptString(json, "level", "1");
			age = Util.OptString(json, "age", adult);
			gender = Util.OptInt(json, "gender", female);
			specie = Util.OptString(json, "specie", "0");
			geneId = Util.OptInt(json, "gene", 0);
			fatherGeneId = Util.OptInt(json, "father_gene_id", 0);
			motherGeneId = Util.OptInt(json, "mother_gene_id", 0);
			rarityID = Util.OptInt(json, "rarity_id", 0);
			tokenId = Util.OptInt(json, "token_id", 0);
			cardId = Util.OptInt(json, "card_id", 0);
			cageId = Util.OptInt(json, "user_cage_id", 0);
			economyType = Util.OptString(json, "economy_type", "1");
			behavior = Util.OptString(json, "behavior", "default");
			animationBase = Util.OptString(json, "animation_base", "dog");
			dogTextureName = Util.OptString(json, "texture_name", string.Empty);
			maxValue = Util.OptInt(json, "max_value", 100);
			maxValueHappy = Util.OptInt(json, "max_value_happy", 100);
			hunger = Util.OptFloat(json, "hunger", maxValue);
			eatValue = Util.OptFloat(json, "eat_value", maxValue);
			happy = Util.OptFloat(json, "happy", maxValueHappy);
			hasMood = Util.OptInt(json, "has_mood", 1) == 1;
			currentLevelFood = Util.OptInt(json, "current_level_food", 0);
			capacity = Util.OptInt(json, "capacity", 0);
			breedPeriod = Util.OptLong(json, "breed_period", 0);
			breedTime = Util.OptLong(json, "breed_time", 0);
			eggPeriod = Util.OptLong(json, "egg_period", 0);
			ageChangeTimeSeconds = Util.OptLong(json, "age_change_time", 0);
			breedRestPeriod = Util.OptLong(json, "breed_rest_period", 0);
			breedRestTime = Util.OptLong(json, "breed_rest_time", 0);
			collectedAmount = Util.OptFloat(json, "collected_amount", 0);
			inQuest = Util.OptInt(json, "in_quest", 0) == 1;
			inDailyQuest = Util.OptInt(json, "in_daily_quest", 0) == 1;
			isBreeding = Util.OptInt(json, "is_breeding", 0) == 1;
			isBusket = Util.OptInt(json, "in_basket", 0) == 1;
			if (json.Contains("sell_reward"))
			{
				sellReward = new RewardData((IDictionary)json["sell_reward"]);
			}
			curActionsJson = json["cur_actions"] as IDictionary;
			// Names and texts prefer the localized tables, like the shop entries.
			title = LocalizationManager.instance.GetDogTitleById(birdId);
			specieName = LocalizationManager.instance.GetDogSpecieNameBySpecie(specie);
			geneName = LocalizationManager.instance.GetGeneNameById(geneId);
			description = LocalizationManager.instance.GetDogDecriptionBySpecie(specie);
			Url = UtilConstants.SHOP_BIRDS_URL + birdId + ".png";
			Path = UtilConstants.SHOP_BIRD_PATH;
			CalculateTrainPoint();
		}

		public override string GetUserItemId()
		{
			return userBirdId;
		}

		/// <summary>
		/// A dog earns coins only while it is not away on a quest or breeding.
		/// </summary>
		public override bool IsFreeState()
		{
			return !inQuest && !inDailyQuest && !isBreeding;
		}

		/// <summary>
		/// The dog is at its last level when the config has no food step for the next one.
		/// </summary>
		public bool IsMaxLevel()
		{
			return !DataManager.GetInstanse().userData.configData.petFoodProperties.ContainsKey((int.Parse(level) + 1).ToString());
		}

		/// <summary>
		/// Quest points grow with level and rarity: level 3 of rarity 2 gives 9.
		/// </summary>
		public void CalculateTrainPoint()
		{
			trainPoint = int.Parse(level) * (rarityID + 1);
		}

		/// <summary>
		/// Takes the action tree of the dog's behavior from the shared config ("body" and "head"
		/// layers); the dog's own current action values come with its JSON, else start empty.
		/// </summary>
		public void InitDogBeheviours()
		{
			IDictionary behaviours = DataManager.GetInstanse().userData.dogConfigData.behaviours;
			actionsList = behaviours[behavior] as IDictionary;
			if (actionsList == null)
			{
				actionsList = new Hashtable { { "body", new Hashtable() }, { "head", new Hashtable() } };
			}
			curActionsList = curActionsJson;
			if (curActionsList == null)
			{
				curActionsList = new Hashtable { { "body", new Hashtable() }, { "head", new Hashtable() } };
			}
		}
	}
}
