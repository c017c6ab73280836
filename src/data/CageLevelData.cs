using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A kind of room in the config: its upgrade steps, one per level.
	/// </summary>
	public class CageLevelData
	{
		public int cageId;
		public List<CageUpgrade> cageUpgradeList = new List<CageUpgrade>();

		public CageLevelData(IDictionary json)
		{
			cageId = Util.OptInt(json, "cage_id", 0);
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
