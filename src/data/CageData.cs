using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// One of the user's rooms: its kind (cageId), upgrade level, the dogs in it and the themes
	/// (floor, wall, ceiling, model) it is decorated with.
	/// </summary>
	public class CageData
	{
		public string userCageId;
		public int cageId;
		public int level;
		public string name;
		/// <summary>
		/// The room's place in the room list (the rooms sort by it, then by userCageId).
		/// </summary>
		public string order;
		/// <summary>
		/// Position in UserData.cages.
		/// </summary>
		public int index;
		public IList<BirdData> birdDataList = new List<BirdData>();
		/// <summary>
		/// The decorations placed in the room.
		/// </summary>
		public List<ItemData> itemDataList = new List<ItemData>();
		/// <summary>
		/// The room's themes by type ("floor", "wall", "ceiling", "model").
		/// </summary>
		public Dictionary<string, ThemeData> themeDataList = new Dictionary<string, ThemeData>();

		public CageData(IDictionary json, int index)
		{
			this.index = index;
			userCageId = Util.OptString(json, "user_cage_id", string.Empty);
			cageId = Util.OptInt(json, "cage_id", 0);
			level = Util.OptInt(json, "level", 1);
			name = Util.OptString(json, "name", string.Empty);
			order = Util.OptString(json, "order", "0");
			IList birds = json["user_parrots"] as IList;
			if (birds != null)
			{
				for (int i = 0; i < birds.Count; i++)
				{
					birdDataList.Add(new BirdData((IDictionary)birds[i]));
				}
			}
			IList items = json["user_items"] as IList;
			if (items != null)
			{
				for (int i = 0; i < items.Count; i++)
				{
					itemDataList.Add(new ItemData((IDictionary)items[i]));
				}
			}
			IList themesJson = json["themes"] as IList;
			if (themesJson != null)
			{
				for (int i = 0; i < themesJson.Count; i++)
				{
					ThemeData theme = new ThemeData((IDictionary)themesJson[i]);
					themeDataList[theme.type] = theme;
				}
			}
		}

		/// <summary>
		/// How many decorations of that shop item the room holds.
		/// </summary>
		public int getItemCount(int itemId)
		{
			int count = 0;
			foreach (ItemData item in itemDataList)
			{
				if (item.itemId == itemId.ToString())
				{
					count++;
				}
			}
			return count;
		}

		public void addBirdData(BirdData birdData)
		{
			birdDataList.Add(birdData);
		}

		public BirdData GetBirdDataByUserBirdId(string userBirdId)
		{
			foreach (BirdData bird in birdDataList)
			{
				if (bird.userBirdId == userBirdId)
				{
					return bird;
				}
			}
			return null;
		}

		public void addItemData(ItemData itemData)
		{
			itemDataList.Add(itemData);
		}

		/// <summary>
		/// How many dogs live in the room (they count against its upgrade's pet limit).
		/// </summary>
		public int getBirdCount()
		{
			return birdDataList.Count;
		}

		/// <summary>
		/// The grown dogs of the room: every dog but eggs and the puppy in the basket. cageIndex is
		/// the room's index (callers pass this room's own).
		/// </summary>
		public int getCageBigBirdsCount(int cageIndex)
		{
			int count = 0;
			foreach (BirdData bird in birdDataList)
			{
				if (bird.age != BirdData.egg && !bird.isBusket)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The theme of that type the room now shows, or null.
		/// </summary>
		public ThemeData getCurrentThemeByType(string type)
		{
			ThemeData theme;
			themeDataList.TryGetValue(type, out theme);
			return theme;
		}
	}
}
