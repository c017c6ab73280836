/*
 * Holds what the player keeps outside the rooms: a plain list of dogs and, for items and each of
 * four theme kinds, a map from id to the list of copies held. Init rebuilds everything from a JSON
 * dictionary, while AddTheme and the Remove*FromMap methods keep the per-id lists in step and drop
 * an id once its last copy goes. The getters flatten the maps into new lists, and the count and
 * first lookups answer per id. The sell and place methods change room or player data, update the
 * shop dialog and sync with the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using data;

namespace manager
{
	/// <summary>
	/// What the player keeps in the inventory rather than in a room: dogs, items and theme parts
	/// (models, walls, floors, ceilings). Items and theme parts are kept per id, one entry per
	/// copy, so a shop cell shows one copy with the count of its id.
	/// </summary>
	public class InventoryManager
	{
		/// <summary>
		/// These strings are also the keys of themesMaps. A theme part whose type is not one of
		/// them is ignored by AddTheme and never found by CheckIsThemeExist.
		/// </summary>
		private const string THEME_MODEL = "model";
		private const string THEME_WALL = "wall";
		private const string THEME_FLOOR = "floor";
		private const string THEME_CEILING = "ceiling";

		private static InventoryManager instance;

		/// <summary>
		/// GetInventoryCreatureList returns this list itself, so callers see and can change it.
		/// </summary>
		private readonly List<BirdData> creatures = new List<BirdData>();
		/// <summary>
		/// Maps an itemId to one ItemData per copy held. Remove drops an emptied list, so an id
		/// with no copies has no key.
		/// </summary>
		private readonly Dictionary<string, List<ItemData>> itemsMap = new Dictionary<string, List<ItemData>>();
		/// <summary>
		/// The four outer keys are created here and only cleared, never removed, so the
		/// themesMaps[THEME_*] lookups below cannot miss.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, List<ThemeData>>> themesMaps = new Dictionary<string, Dictionary<string, List<ThemeData>>>
		{
			{ THEME_MODEL, new Dictionary<string, List<ThemeData>>() },
			{ THEME_WALL, new Dictionary<string, List<ThemeData>>() },
			{ THEME_FLOOR, new Dictionary<string, List<ThemeData>>() },
			{ THEME_CEILING, new Dictionary<string, List<ThemeData>>() }
		};

		public static InventoryManager GetInstance()
		{
			if (instance == null)
			{
				instance = new InventoryManager();
			}
			return instance;
		}

		/// <summary>
		/// Fills the inventory from the player's data ("user_parrots", "user_items", "themes"),
		/// replacing what it held.
		/// </summary>
		public void Init(object userInventoryJson)
		{
			IDictionary json = (IDictionary)userInventoryJson;
			// Everything is cleared before filling, so a second Init replaces the contents instead
			// of adding duplicate copies.
			creatures.Clear();
			itemsMap.Clear();
			foreach (Dictionary<string, List<ThemeData>> map in themesMaps.Values)
			{
				map.Clear();
			}
			// A missing or non-list entry becomes an empty list through `as` and `??`, so that
			// section just stays empty.
			foreach (IDictionary dog in json["user_parrots"] as IList ?? new List<object>())
			{
				creatures.Add(new BirdData(dog));
			}
			foreach (IDictionary item in json["user_items"] as IList ?? new List<object>())
			{
				ItemData itemData = new ItemData(item);
				// For example, two entries with itemId "5" make itemsMap["5"] a two-copy list, so
				// getItemsCountByItemId("5") returns 2.
				if (!itemsMap.ContainsKey(itemData.itemId))
				{
					itemsMap.Add(itemData.itemId, new List<ItemData>());
				}
				itemsMap[itemData.itemId].Add(itemData);
			}
			foreach (IDictionary theme in json["themes"] as IList ?? new List<object>())
			{
				AddTheme(new ThemeData(theme));
			}
		}

		/// <summary>Keeps a theme part taken down from a room.</summary>
		public void AddTheme(ThemeData data)
		{
			Dictionary<string, List<ThemeData>> map;
			// A part of any other type is dropped without an error.
			if (themesMaps.TryGetValue(data.type, out map))
			{
				if (!map.ContainsKey(data.themeId))
				{
					map.Add(data.themeId, new List<ThemeData>());
				}
				map[data.themeId].Add(data);
			}
		}

		/// <summary>
		/// Returns a new list, so changing it leaves the maps alone, but the copies in it are the
		/// same objects. The order follows the dictionary's enumeration.
		/// </summary>
		private static List<T> Flatten<T>(Dictionary<string, List<T>> map)
		{
			List<T> all = new List<T>();
			foreach (List<T> copies in map.Values)
			{
				all.AddRange(copies);
			}
			return all;
		}

		private static int Count<T>(Dictionary<string, List<T>> map, string id)
		{
			List<T> copies;
			// The null check comes first because a Dictionary lookup throws on a null key. An
			// unknown id counts 0.
			return id != null && map.TryGetValue(id, out copies) ? copies.Count : 0;
		}

		private static T First<T>(Dictionary<string, List<T>> map, string id) where T : class
		{
			List<T> copies;
			// Returns the earliest-added copy still held, or null.
			return id != null && map.TryGetValue(id, out copies) && copies.Count > 0 ? copies[0] : null;
		}

		private static void Remove<T>(Dictionary<string, List<T>> map, string id, T copy)
		{
			List<T> copies;
			if (id != null && map.TryGetValue(id, out copies))
			{
				// List.Remove takes out the first copy that is Equal to the given one. A copy that
				// is not held leaves the list unchanged.
				copies.Remove(copy);
				// Dropping the emptied id keeps Count and First consistent and keeps empty lists
				// out of Flatten.
				if (copies.Count == 0)
				{
					map.Remove(id);
				}
			}
		}

		public List<BirdData> GetInventoryCreatureList()
		{
			return creatures;
		}

		public List<ItemData> GetInventoryItemsList()
		{
			return Flatten(itemsMap);
		}

		public List<ThemeData> GetInventoryModels()
		{
			return Flatten(themesMaps[THEME_MODEL]);
		}

		public List<ThemeData> GetInventoryWalls()
		{
			return Flatten(themesMaps[THEME_WALL]);
		}

		public List<ThemeData> GetInventoryFloors()
		{
			return Flatten(themesMaps[THEME_FLOOR]);
		}

		public List<ThemeData> GetInventoryCeilings()
		{
			return Flatten(themesMaps[THEME_CEILING]);
		}

		public int getItemsCountByItemId(string itemId)
		{
			return Count(itemsMap, itemId);
		}

		public int getModelCountById(string themeId)
		{
			return Count(themesMaps[THEME_MODEL], themeId);
		}

		public int getWallCountById(string themeId)
		{
			return Count(themesMaps[THEME_WALL], themeId);
		}

		public int getFloorCountById(string themeId)
		{
			return Count(themesMaps[THEME_FLOOR], themeId);
		}

		public int getCeilingCountById(string themeId)
		{
			return Count(themesMaps[THEME_CEILING], themeId);
		}

		public ItemData GetFirstItemDataByItemId(string itemId)
		{
			return First(itemsMap, itemId);
		}

		public ThemeData GetFirstThemeModelDataByItemId(string themeId)
		{
			return First(themesMaps[THEME_MODEL], themeId);
		}

		public ThemeData GetFirstThemeWallDataByItemId(string themeId)
		{
			return First(themesMaps[THEME_WALL], themeId);
		}

		public ThemeData GetFirstThemeFloorDataByItemId(string themeId)
		{
			return First(themesMaps[THEME_FLOOR], themeId);
		}

		public ThemeData GetFirstThemeCeilingDataByItemId(string themeId)
		{
			return First(themesMaps[THEME_CEILING], themeId);
		}

		public void RemoveItemFromMap(ItemData data)
		{
			Remove(itemsMap, data.itemId, data);
		}

		public void RemoveModelFromMap(ThemeData data)
		{
			Remove(themesMaps[THEME_MODEL], data.themeId, data);
		}

		public void RemoveWallFromMap(ThemeData data)
		{
			Remove(themesMaps[THEME_WALL], data.themeId, data);
		}

		public void RemoveFloorFromMap(ThemeData data)
		{
			Remove(themesMaps[THEME_FLOOR], data.themeId, data);
		}

		public void RemoveCeilingFromMap(ThemeData data)
		{
			Remove(themesMaps[THEME_CEILING], data.themeId, data);
		}

		/// <summary>True when a copy of this theme part waits in the inventory.</summary>
		public bool CheckIsThemeExist(ShopItemData shopItemData)
		{
			Dictionary<string, List<ThemeData>> map;
			// Both the type and the id must match. For example, a shop entry of type "wall" with
			// ItemId "w1" counts only if themesMaps["wall"]["w1"] holds a copy.
			return shopItemData.Type != null && themesMaps.TryGetValue(shopItemData.Type, out map) && Count(map, shopItemData.ItemId) > 0;
		}

		/// <summary>The inventory tab that holds the given id.</summary>
		public string GetCurrentCategoryByItemId(string itemId)
		{
			// The kinds are checked in the order models, walls, floors, ceilings, and the first
			// kind holding a copy wins. An id held in none of them falls to the items tab.
			if (getModelCountById(itemId) > 0)
			{
				return ShopDataManager.INVENTORY_MODELS;
			}
			if (getWallCountById(itemId) > 0)
			{
				return ShopDataManager.INVENTORY_WALLS;
			}
			if (getFloorCountById(itemId) > 0)
			{
				return ShopDataManager.INVENTORY_FLOORS;
			}
			if (getCeilingCountById(itemId) > 0)
			{
				return ShopDataManager.INVENTORY_CEILINGS;
			}
			return ShopDataManager.INVENTORY_ITEMS;
		}

		public void SellCreatureFromInventory(BirdData data)
		{
			creatures.Remove(data);
			// The dog's sellReward is added and synced through RewardManager instead of through
			// callSyncCage.
			RewardManager.GetInstance().AddAllRewardsAndSync(new List<RewardData> { data.sellReward });
			GameScene.instance.ShopDialogScript.RemoveBird();
		}

		/// <summary>Moves the dog into the current room.</summary>
		public void RemoveCreatureFromInventory(BirdData data)
		{
			creatures.Remove(data);
			// The dog joins the current room's list before the sync, so the sync sends it with
			// that room.
			DataManager.GetInstanse().GetUserCurCage().birdDataList.Add(data);
			GameScene.instance.callSyncCage();
			GameScene.instance.ShopDialogScript.RemoveBird();
		}

		public void SellItemFromInventory(ItemData data)
		{
			// Only the coins are added here. The ItemData stays in itemsMap unless the caller
			// removes it.
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, data.sellPriceCoins);
			GameScene.instance.ShopDialogScript.RemoveItem();
			GameScene.instance.callSyncCage();
		}

		/// <summary>Takes one copy out of the inventory to place it in the room; onPlaced follows.</summary>
		public void removeItemFromInventory(ItemData data, Action onPlaced)
		{
			GameScene.instance.ShopDialogScript.RemoveItem();
			DataManager.GetInstanse().GetUserCurCage().addItemData(data);
			GameScene.instance.AddItem(data);
			GameScene.instance.callSyncCage();
			if (onPlaced != null)
			{
				onPlaced();
			}
		}

		/// <summary>Puts the theme part up in the current room.</summary>
		public void removeThemeFromInventory(ThemeData data)
		{
			ShopDialog shop = GameScene.instance.ShopDialogScript;
			// The room's own theme part of that type takes its place in the inventory.
			CageData cage = DataManager.GetInstanse().GetUserCurCage();
			ThemeData old = cage.getCurrentThemeByType(data.type);
			if (old != null)
			{
				AddTheme(old);
			}
			// Picks the shop tab that matches the type. Any other type skips this step, but it is
			// still set on the room.
			if (data.type == THEME_MODEL)
			{
				shop.RemoveThemeModel();
			}
			else if (data.type == THEME_WALL)
			{
				shop.RemoveThemeWall();
			}
			else if (data.type == THEME_FLOOR)
			{
				shop.RemoveThemeFloor();
			}
			else if (data.type == THEME_CEILING)
			{
				shop.RemoveThemeCeiling();
			}
			cage.themeDataList[data.type] = data;
			GameScene.instance.callSyncCage();
		}
	}
}
