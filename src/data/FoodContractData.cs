using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// One oven level in the config: how much food a batch makes and in how long, what the
	/// speed-up costs over time, and what upgrading to this level costs.
	/// </summary>
	public class FoodContractData
	{
		public int id;
		public int level;
		public int food;
		/// <summary>
		/// Seconds a batch takes.
		/// </summary>
		public int duration;
		public List<int> costs = new List<int>();
		public string upgradeCurrency;
		public int upgradeCost;
		public int upgradeTime;
		public int unlockLevel;

		public FoodContractData(IDictionary json)
		{
			id = Util.OptInt(json, "food_contract_id", 0);
			level = Util.OptInt(json, "level", 1);
			food = Util.OptInt(json, "food", 0);
			duration = Util.OptInt(json, "duration", 1);
			IList costsJson = json["costs"] as IList;
			if (costsJson != null)
			{
				for (int i = 0; i < costsJson.Count; i++)
				{
					costs.Add(int.Parse(costsJson[i].ToString()));
				}
			}
			upgradeCurrency = Util.OptString(json, "upgrade_currency", string.Empty);
			upgradeCost = Util.OptInt(json, "upgrade_cost", 0);
			upgradeTime = Util.OptInt(json, "upgrade_time", 0);
			unlockLevel = Util.OptInt(json, "unlock_level", 0);
		}
	}
}
