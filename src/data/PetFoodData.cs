using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// What feeding a dog up to one level takes: food (by rarity, else requiredFood) and cards.
	/// </summary>
	public class PetFoodData
	{
		public int requiredFood;
		public int requiredCardCount;
		private IDictionary requiredFoodByRarity;

		public PetFoodData(IDictionary json)
		{
			requiredFood = Util.OptInt(json, "required_food", 0);
			requiredCardCount = Util.OptInt(json, "required_card_count", 0);
			requiredFoodByRarity = json["required_food_by_rarity"] as IDictionary ?? new Hashtable();
		}

		public int GetRequiredFood(int rarityID, string level)
		{
			return Util.OptInt(requiredFoodByRarity, rarityID.ToString(), requiredFood);
		}
	}
}
