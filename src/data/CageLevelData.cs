using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A kind of room in the config: what buying it costs (in coins or diamonds) from which player
	/// level, and its upgrade steps, one per level.
	/// </summary>
	public class CageLevelData
	{
		public static readonly string TYPE_COIN = "coin";
		public static readonly string TYPE_DIAMOND = "diamond";

		public int cageId;
		public string type;
		public int price;
		public int level;
		public List<CageUpgrade> cageUpgradeList = new List<CageUpgrade>();

		public CageLevelData(IDictionary json)
		{
			cageId = Util.OptInt(json, "cage_id", 0);
			type = Util.OptString(json, "type", TYPE_COIN);
			price = Util.OptInt(json, "price", 0);
			level = Util.OptInt(json, "level", 1);
			IList upgrades = json["upgrades"] as IList;
			if (upgrades != null)
			{
				for (int i = 0; i < upgrades.Count; i++)
				{
					cageUpgradeList.Add(new CageUpgrade((IDictionary)upgrades[i]));
				}
			}
		}
	}
}
