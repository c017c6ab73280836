/*
 * Copies the shop catalogue from the config on the first GetInstance call and serves the shop
 * screens. GetList turns a category key into a new list of FlingerItemData, drawn from the
 * catalogue, the search results or the player's inventory, and the lookups find entries by id.
 * markShopCreaturesIfUnlockedAndOwned writes a flag onto each shop dog that the count method reads
 * back. UseCreatureCard spends cards to unlock a dog and asks the server for it.
 */
using System.Collections.Generic;
using System.Linq;
using data;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// The shop's catalogue as the config holds it (items, themes, dogs, cards, chests), sorted into
	/// the shop's categories. A sub category is its main category plus "_" and the sub category
	/// (or, for themes, the type) the server gives the entry.
	/// </summary>
	public class ShopDataManager
	{
		public static readonly string CATEGORY_NEW = "new";
		public static readonly string CATEGORY_SEARCH = "search";
		public static readonly string CATEGORY_CHEST = "chest";
		public static readonly string CATEGORY_ACCESSORIS = "accessories";
		public static readonly string CATEGORY_BIRDS = "birds";
		public static readonly string CATEGORY_ALL_BIRDS = "birds_all";
		public static readonly string CATEGORY_HERDING_BIRDS = "birds_herding";
		public static readonly string CATEGORY_HOUND_BIRDS = "birds_hound";
		public static readonly string CATEGORY_MOLOSSER_BIRDS = "birds_molosser";
		public static readonly string CATEGORY_TERRIER_BIRDS = "birds_terrier";
		public static readonly string CATEGORY_TOY_BIRDS = "birds_toy";
		public static readonly string CATEGORY_DECORATION = "decoration";
		public static readonly string CATEGORY_DECOR_SOFA = "decoration_sofa";
		public static readonly string CATEGORY_DECOR_CARPET = "decoration_carpet";
		public static readonly string CATEGORY_DECOR_ARMCHAIR = "decoration_armchair";
		public static readonly string CATEGORY_DECOR_BED = "decoration_bed";
		public static readonly string CATEGORY_DECOR_SHELF = "decoration_shelf";
		public static readonly string CATEGORY_DECOR_LAMP = "decoration_lamp";
		public static readonly string CATEGORY_DECOR_PICTURE = "decoration_picture";
		public static readonly string CATEGORY_DECOR_TABLE = "decoration_table";
		public static readonly string CATEGORY_DECOR_MISC = "decoration_misc";
		public static readonly string CATEGORY_THEME = "theme";
		public static readonly string CATEGORY_THEME_FLOOR = "theme_floor";
		public static readonly string CATEGORY_THEME_WALL = "theme_wall";
		public static readonly string CATEGORY_THEME_CEILING = "theme_ceiling";
		public static readonly string CATEGORY_THEME_MODEL = "theme_model";
		public static readonly string CATEGORY_INVENTORY = "inventory";
		public static readonly string INVENTORY_BIRDS = "inventory_dogs";
		public static readonly string INVENTORY_ITEMS = "inventory_items";
		public static readonly string INVENTORY_FLOORS = "inventory_floors";
		public static readonly string INVENTORY_WALLS = "inventory_walls";
		public static readonly string INVENTORY_CEILINGS = "inventory_ceilings";
		public static readonly string INVENTORY_MODELS = "inventory_models";
		// Goal paths that lead out of the shop: to a dog of the goal's gene, or to a quests tab.
		public static readonly string CATEGORY_SCENE_DOG = "scene.dog";
		public static readonly string CATEGORY_BREED_QUEST = "quest.breed";
		public static readonly string CATEGORY_DAILY_QUEST = "quest.daily";
		public static readonly string CATEGORY_STORY_QUEST = "quest.story";

		public static readonly string PATH_JSON_CACHE = Application.persistentDataPath + "/shop.json";

		public static bool IsInitialized;
		public static bool DATA_INITED;

		private static ShopDataManager instance;

		public List<ShopItemData> allShopItems = new List<ShopItemData>();
		public List<ShopBirdData> allShopBirds = new List<ShopBirdData>();
		public List<CardData> cards = new List<CardData>();
		public List<ChestData> chests = new List<ChestData>();
		/// <summary>Behaviour number -> behaviour name.</summary>
		public Dictionary<int, string> behaviours = new Dictionary<int, string>();
		public List<FlingerItemData> searchRusults = new List<FlingerItemData>();

		/// <summary>
		/// Init reads DataManager's configData, so the player's data must be loaded before the
		/// first call; later calls return the same instance without reloading it.
		/// </summary>
		public static ShopDataManager GetInstance()
		{
			if (instance == null)
			{
				instance = new ShopDataManager();
				instance.Init(DataManager.GetInstanse().userData.configData);
			}
			return instance;
		}

		/// <summary>
		/// AddRange appends, so a second Init would list every entry twice; only the first
		/// GetInstance call runs it.
		/// </summary>
		private void Init(ConfigData config)
		{
			allShopItems.AddRange(config.shopItems);
			allShopBirds.AddRange(config.shopDogs);
			cards.AddRange(config.cards);
			chests.AddRange(config.chests);
			// A chest the player holds shows in the shop with its Open button.
			foreach (ChestData chest in chests.Where(c => ChestManager.GetInstance().userChestCount.ContainsKey(c.id)))
			{
				// Setting userChestId to the chest's own id is what marks a held chest; chests the
				// player lacks keep the value the config gave them.
				chest.userChestId = chest.id;
			}
			foreach (KeyValuePair<int, string> behaviour in config.behaviours)
			{
				// The indexer overwrites, so a repeated behaviour number keeps the last name.
				behaviours[behaviour.Key] = behaviour.Value;
			}
			IsInitialized = true;
			DATA_INITED = true;
			// The chests ChestManager sells and opens are these.
			ChestManager.DATA_INITED = true;
		}

		/// <summary>
		/// Branch order matters: the exact keys are tested before the prefix test and the fallback,
		/// and every branch's result is copied into a new list at the end.
		/// </summary>
		public List<FlingerItemData> GetList(string category)
		{
			InventoryManager inventory = InventoryManager.GetInstance();
			IEnumerable<FlingerItemData> list;
			if (category == CATEGORY_NEW)
			{
				list = allShopItems.Where(i => i.IsNew).Cast<FlingerItemData>().Concat(allShopBirds.Where(b => b.IsNew).Cast<FlingerItemData>());
			}
			else if (category == CATEGORY_SEARCH)
			{
				list = searchRusults;
			}
			else if (category == CATEGORY_CHEST)
			{
				list = chests.Cast<FlingerItemData>();
			}
			else if (category == CATEGORY_ALL_BIRDS)
			{
				// This exact test comes before the StartsWith branch, where "birds_all" would
				// match only dogs whose Subcategory is "all".
				list = allShopBirds.Cast<FlingerItemData>();
			}
			else if (category.StartsWith(CATEGORY_BIRDS))
			{
				// For "birds_toy" this keeps the dogs whose Subcategory is "toy".
				list = allShopBirds.Where(b => category == CATEGORY_BIRDS + "_" + b.Subcategory).Cast<FlingerItemData>();
			}
			else if (category == INVENTORY_BIRDS)
			{
				list = inventory.GetInventoryCreatureList().Cast<FlingerItemData>();
			}
			else if (category == INVENTORY_ITEMS || category == CATEGORY_INVENTORY)
			{
				// Grouping by itemId keeps the first entry of each id, so an item held several
				// times is listed once.
				list = inventory.GetInventoryItemsList().GroupBy(i => i.itemId).Select(g => g.First()).Cast<FlingerItemData>();
			}
			else if (category == INVENTORY_MODELS)
			{
				list = FirstOfEach(inventory.GetInventoryModels());
			}
			else if (category == INVENTORY_WALLS)
			{
				list = FirstOfEach(inventory.GetInventoryWalls());
			}
			else if (category == INVENTORY_FLOORS)
			{
				list = FirstOfEach(inventory.GetInventoryFloors());
			}
			else if (category == INVENTORY_CEILINGS)
			{
				list = FirstOfEach(inventory.GetInventoryCeilings());
			}
			else
			{
				// A main key such as "decoration" matches every item of that Category. A sub key
				// matches Category plus "_" plus SubCategory, or plus Type for themes, so
				// "theme_wall" lists the theme items whose Type is "wall".
				list = allShopItems.Where(i => category == i.Category || category == i.Category + "_" + (i.Category == CATEGORY_THEME ? i.Type : i.SubCategory)).Cast<FlingerItemData>();
			}
			// ToList runs the lazy query now; for "search" it returns a new list, so a later
			// search does not change a list already handed out.
			return list.ToList();
		}

		private static IEnumerable<FlingerItemData> FirstOfEach(List<ThemeData> themes)
		{
			return themes.GroupBy(t => t.themeId).Select(g => g.First()).Cast<FlingerItemData>();
		}

		/// <summary>Shop items and dogs whose name contains text, ignoring case; all of them for "".</summary>
		public List<FlingerItemData> getSearchListByname(string text)
		{
			// Both sides are lowered with the current culture; entries with a null Name or Title
			// are skipped instead of failing.
			string lower = text.ToLower();
			return allShopItems.Where(i => i.Name != null && i.Name.ToLower().Contains(lower)).Cast<FlingerItemData>()
				.Concat(allShopBirds.Where(b => b.Title != null && b.Title.ToLower().Contains(lower)).Cast<FlingerItemData>())
				.ToList();
		}

		public ShopBirdData GetBirdById(string birdId)
		{
			// FirstOrDefault gives null for an unknown id and the first match when ids repeat; the
			// three lookups below behave the same way.
			return allShopBirds.FirstOrDefault(b => b.birdId == birdId);
		}

		public ShopItemData GetItemById(string itemId)
		{
			return allShopItems.FirstOrDefault(i => i.ItemId == itemId);
		}

		public ShopBirdData GetDogByCardId(int cardId)
		{
			return allShopBirds.FirstOrDefault(b => b.cardId == cardId);
		}

		public CardData GetCardById(int id)
		{
			return cards.FirstOrDefault(c => c.id == id);
		}

		/// <summary>Marks the dogs the player has unlocked and also owns (in a room or the inventory).</summary>
		public void markShopCreaturesIfUnlockedAndOwned()
		{
			UserData userData = DataManager.GetInstanse().userData;
			// A dog counts as owned when it is unlocked and its id is not in this list of unlocked
			// dogs the player lacks.
			List<string> notOwned = userData.getUnlockedAndNotOwnedCreatureIds();
			foreach (ShopBirdData bird in allShopBirds)
			{
				bird.unlockedAndOwned = userData.CheckIfPetIsUnlocked(bird.birdId) && !notOwned.Contains(bird.birdId);
			}
		}

		public int GetUnlockedAndOwnedPetsCount()
		{
			markShopCreaturesIfUnlockedAndOwned();
			return allShopBirds.Count(b => b.unlockedAndOwned);
		}

		/// <summary>Spends the dog's cards to unlock it, when the player holds enough of them; the dog comes into the room.</summary>
		public void UseCreatureCard(ShopBirdData shopBirdData)
		{
			UserData userData = DataManager.GetInstanse().userData;
			CardData userCard = userData.GetUserCardById(shopBirdData.cardId);
			// A missing card, or too few of it, ends here with a toast before anything is spent.
			if (userCard == null || userCard.count < shopBirdData.CardCount)
			{
				Util.ShowToastMassage(StringsConstants.out_of_cards, Color.white, UtilConstants.TOAST_TIME);
				return;
			}
			CardData spent = userCard.Clone();
			// The cost goes through the add-card action as a negative count on a clone, instead of
			// by editing userCard.
			spent.count = -shopBirdData.CardCount;
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_CARD, spent);
			// Skipping ids that are already unlocked keeps userUnlockedPetIds free of duplicates
			// when a dog is unlocked again.
			if (!userData.CheckIfPetIsUnlocked(shopBirdData.birdId))
			{
				userData.userUnlockedPetIds.Add(shopBirdData.birdId);
			}
			// This only sends the server request; the dog enters the room in its success callback,
			// so the dialog below may open first.
			RewardManager.GetInstance().AddCreature(shopBirdData.birdId);
			AnalyticsManager.instance.LogEventCreatureUnlocked(shopBirdData.cardId);
			DialogManager.GetInstance().ShowDogNewDialog(shopBirdData.cardId);
		}
	}
}
