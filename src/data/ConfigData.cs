using System.Collections;
using System.Collections.Generic;
using DataEntities;
using util;

namespace data
{
	/// <summary>
	/// The game's settings as the server sends them in the login answer ("config").
	/// </summary>
	public class ConfigData
	{
		/// <summary>
		/// Experience needed for each level, from level 1.
		/// </summary>
		public int[] leveling;
		/// <summary>
		/// Economy type -> (level -> PetLevelData).
		/// </summary>
		public Dictionary<string, IDictionary> petLevelProperties = new Dictionary<string, IDictionary>();
		/// <summary>
		/// Level -> what feeding a dog up to that level takes.
		/// </summary>
		public Dictionary<string, PetFoodData> petFoodProperties = new Dictionary<string, PetFoodData>();
		public Dictionary<int, SpecieData> specie = new Dictionary<int, SpecieData>();
		public List<ElixirData> elixirDataList = new List<ElixirData>();
		/// <summary>
		/// The breeding roulette's tiers, from the fewest points needed to the most.
		/// </summary>
		public List<RouletteData> rouletteDataList = new List<RouletteData>();
		/// <summary>
		/// Gene id -> its name, for when no localized name exists.
		/// </summary>
		public Dictionary<int, string> geneIdNames = new Dictionary<int, string>();
		/// <summary>
		/// Gene id -> the cards on the prize carousel for a puppy of that gene.
		/// </summary>
		public Dictionary<string, List<CarouselCardData>> carouselDataList = new Dictionary<string, List<CarouselCardData>>();
		public List<CageLevelData> cageLevelsList = new List<CageLevelData>();
		public List<FoodContractData> foodContracts = new List<FoodContractData>();
		public Dictionary<string, SupportedLanguageData> supportedLanguages = new Dictionary<string, SupportedLanguageData>();
		public Dictionary<string, ProgressiveEventsData> progressiveEvents = new Dictionary<string, ProgressiveEventsData>();
		/// <summary>
		/// The tutorial's steps in order, each with its sub steps.
		/// </summary>
		public List<TutorialStep.TutorialStepData> tutorialSteps = new List<TutorialStep.TutorialStepData>();
		public int themeUnlockFeather;
		public int itemUnlockFeather;
		public int fishUnlockFeather;
		public int buttonsAnimationMaxLevel;
		public int breedUnlockLevel;
		public int dailyQuestsUnlockLevel;
		public int questUnlockLevel;
		public int questDogPointMaxProcent;
		/// <summary>
		/// The level that unlocks the elixirs; from it on a goal also names its room.
		/// </summary>
		public int elixirUnlockLevel;
		/// <summary>
		/// The feathers it takes to skip a goal.
		/// </summary>
		public int goalSkipFeather;
		public int goalVersion;
		public bool disablePayment;
		public float cardSellPriceCoef;
		public int shopItemsVersion;
		public int surveyVersion;
		public bool showLanguageOptions;
		/// <summary>
		/// Rows of {amount, price}.
		/// </summary>
		public float[][] paymentPackagesCoins;
		public float[][] paymentPackagesFeathers;
		public string[] feather_skus;
		public bool showDiscountOnCoinPackages;
		public bool showDiscountOnFeatherPackages;
		public bool showDiscountBadge;
		public int discountBadgeValue;
		/// <summary>
		/// Social page ("fb_liked", "instagram", "twitter") -> the reward for liking it.
		/// </summary>
		public Dictionary<string, RewardData> socialMediaRewards = new Dictionary<string, RewardData>();
		/// <summary>
		/// Diamonds for watching an ad.
		/// </summary>
		public int adRewardFeathers;
		public List<ShopItemData> shopItems = new List<ShopItemData>();
		public List<ShopBirdData> shopDogs = new List<ShopBirdData>();
		public List<CardData> cards = new List<CardData>();
		public List<ChestData> chests = new List<ChestData>();
		/// <summary>
		/// Behaviour number -> behaviour name (a key of the dog behaviour config), numbered from 1.
		/// </summary>
		public Dictionary<int, string> behaviours = new Dictionary<int, string>();
		public int friendsLimit;
		public bool enableGifts;
		/// <summary>
		/// How many friends may get a gift in one gifting period, and the period's length in seconds.
		/// </summary>
		public int sentGiftsLimit;
		public int sentGiftsTimer;
		/// <summary>
		/// The gifts a friend may get; each gift sent is one of them at random.
		/// </summary>
		public List<RewardData> giftsRewardList = new List<RewardData>();

		public ConfigData(IDictionary json)
		{
			IList list = json["leveling"] as IList ?? new List<object>();
			leveling = new int[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				leveling[i] = int.Parse(list[i].ToString());
			}
			IDictionary levelsByType = json["pet_level_properties"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry type in levelsByType)
			{
				IDictionary levels = new Dictionary<string, PetLevelData>();
				foreach (DictionaryEntry level in (IDictionary)type.Value)
				{
					levels.Add(level.Key.ToString(), new PetLevelData((IDictionary)level.Value));
				}
				petLevelProperties.Add(type.Key.ToString(), levels);
			}
			IDictionary foods = json["pet_food_properties"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry food in foods)
			{
				petFoodProperties.Add(food.Key.ToString(), new PetFoodData((IDictionary)food.Value));
			}
			IDictionary species = json["species"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in species)
			{
				IDictionary specieJson = (IDictionary)entry.Value;
				specie.Add(int.Parse(entry.Key.ToString()), new SpecieData { name = Util.OptString(specieJson, "name", string.Empty), speed = Util.OptFloat(specieJson, "speed", 1) });
			}
			foreach (IDictionary item in ListOf(json, "elixirs"))
			{
				elixirDataList.Add(new ElixirData(item));
			}
			foreach (IDictionary item in ListOf(json, "roulette"))
			{
				rouletteDataList.Add(new RouletteData(item));
			}
			IDictionary geneNames = json["gene_id_names"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in geneNames)
			{
				geneIdNames.Add(int.Parse(entry.Key.ToString()), entry.Value.ToString());
			}
			IDictionary carousels = json["carousel"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in carousels)
			{
				List<CarouselCardData> carouselCards = new List<CarouselCardData>();
				foreach (IDictionary item in (IList)entry.Value)
				{
					carouselCards.Add(new CarouselCardData(item));
				}
				carouselDataList.Add(entry.Key.ToString(), carouselCards);
			}
			foreach (IDictionary item in ListOf(json, "cage_levels"))
			{
				cageLevelsList.Add(new CageLevelData(item));
			}
			foreach (IDictionary item in ListOf(json, "food_contracts"))
			{
				foodContracts.Add(new FoodContractData(item));
			}
			IDictionary languages = json["supported_languages"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in languages)
			{
				supportedLanguages.Add(entry.Key.ToString(), new SupportedLanguageData((IDictionary)entry.Value));
			}
			IDictionary events = json["progressive_events"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in events)
			{
				progressiveEvents.Add(entry.Key.ToString(), new ProgressiveEventsData((IDictionary)entry.Value));
			}
			foreach (IDictionary step in json["tutorial_steps"] as IList ?? new ArrayList())
			{
				tutorialSteps.Add(new TutorialStep.TutorialStepData(step));
			}
			themeUnlockFeather = Util.OptInt(json, "theme_unlock_feather", 0);
			itemUnlockFeather = Util.OptInt(json, "item_unlock_feather", 0);
			fishUnlockFeather = Util.OptInt(json, "fish_unlock_feather", 0);
			buttonsAnimationMaxLevel = Util.OptInt(json, "buttons_animation_max_level", 0);
			breedUnlockLevel = Util.OptInt(json, "breed_unlock_level", 0);
			dailyQuestsUnlockLevel = Util.OptInt(json, "daily_quests_unlock_level", 0);
			questUnlockLevel = Util.OptInt(json, "quest_unlock_level", 0);
			questDogPointMaxProcent = Util.OptInt(json, "quest_dog_point_max_procent", 100);
			elixirUnlockLevel = Util.OptInt(json, "elixir_unlock_level", 0);
			goalSkipFeather = Util.OptInt(json, "goal_skip_feather", 0);
			goalVersion = Util.OptInt(json, "goal_version", 0);
			disablePayment = Util.OptInt(json, "disable_payment", 0) == 1;
			cardSellPriceCoef = Util.OptFloat(json, "card_sell_price_coef", 1);
			shopItemsVersion = Util.OptInt(json, "shop_items_version", 0);
			surveyVersion = Util.OptInt(json, "survey_version", 0);
			showLanguageOptions = Util.OptInt(json, "show_language_options", 0) == 1;
			paymentPackagesCoins = Rows(json, "payment_packages_coins");
			paymentPackagesFeathers = Rows(json, "payment_packages_feathers");
			IList skus = ListOf(json, "feather_skus");
			feather_skus = new string[skus.Count];
			for (int i = 0; i < skus.Count; i++)
			{
				feather_skus[i] = skus[i].ToString();
			}
			showDiscountOnCoinPackages = Util.OptInt(json, "show_discount_on_coin_packages", 0) == 1;
			showDiscountOnFeatherPackages = Util.OptInt(json, "show_discount_on_feather_packages", 0) == 1;
			showDiscountBadge = Util.OptInt(json, "show_discount_badge", 0) == 1;
			discountBadgeValue = Util.OptInt(json, "discount_badge_value", 0);
			IDictionary socialRewards = json["social_media_rewards"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in socialRewards)
			{
				socialMediaRewards.Add(entry.Key.ToString(), new RewardData((IDictionary)entry.Value));
			}
			adRewardFeathers = Util.OptInt(json, "ad_reward_feathers", 0);
			foreach (IDictionary item in ListOf(json, "shop_items"))
			{
				shopItems.Add(new ShopItemData(item));
			}
			foreach (IDictionary item in ListOf(json, "shop_dogs"))
			{
				shopDogs.Add(new ShopBirdData(item));
			}
			foreach (IDictionary item in ListOf(json, "cards"))
			{
				cards.Add(new CardData(item));
			}
			foreach (IDictionary item in ListOf(json, "chests"))
			{
				chests.Add(new ChestData(item));
			}
			IDictionary behaviourNames = json["behaviours"] as IDictionary ?? new Hashtable();
			foreach (DictionaryEntry entry in behaviourNames)
			{
				behaviours.Add(int.Parse(entry.Key.ToString()), entry.Value.ToString());
			}
			friendsLimit = Util.OptInt(json, "friends_limit", 0);
			enableGifts = Util.OptInt(json, "enable_gifts", 0) == 1;
			sentGiftsLimit = Util.OptInt(json, "sent_gifts_limit", 0);
			sentGiftsTimer = Util.OptInt(json, "sent_gifts_timer", 0);
			foreach (IDictionary item in ListOf(json, "gifts_rewards"))
			{
				giftsRewardList.Add(new RewardData(item));
			}
		}

		static IList ListOf(IDictionary json, string key)
		{
			return json[key] as IList ?? new List<object>();
		}

		static float[][] Rows(IDictionary json, string key)
		{
			IList rows = ListOf(json, key);
			float[][] result = new float[rows.Count][];
			for (int i = 0; i < rows.Count; i++)
			{
				IList row = (IList)rows[i];
				result[i] = new float[row.Count];
				for (int j = 0; j < row.Count; j++)
				{
					result[i][j] = float.Parse(row[j].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			return result;
		}
	}
}
