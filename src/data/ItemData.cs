using System.Collections;
using manager;
using util;

namespace data
{
	/// <summary>
	/// A decoration the user owns (placed in a room or kept in the inventory).
	/// </summary>
	public class ItemData : FlingerItemData
	{
		public string userItemId;
		public string itemId;
		/// <summary>
		/// The food left in a feeder.
		/// </summary>
		public float currentFullness;
		public string name;
		public int price;
		public int buyPriceFeather;
		public int sellPriceCoins;
		public int sellPriceFeather;

		public string birdId { get; set; }

		public string Url { get; set; }

		public string Path { get; set; }

		public int cardId { get; set; }

		public ItemData(IDictionary json)
		{
			userItemId = Util.OptString(json, "user_item_id", string.Empty);
			itemId = Util.OptString(json, "item_id", string.Empty);
			currentFullness = Util.OptFloat(json, "current_fullness", 0);
			name = LocalizationManager.instance.GetItemNameById(itemId);
			if (name == string.Empty)
			{
				name = Util.OptString(json, "name", string.Empty);
			}
			price = Util.OptInt(json, "price", 0);
			buyPriceFeather = Util.OptInt(json, "buy_price_feather", 0);
			sellPriceCoins = Util.OptInt(json, "sell_price_coins", 0);
			sellPriceFeather = Util.OptInt(json, "sell_price_feather", 0);
			Url = UtilConstants.SHOP_ITEMS_URL + itemId + ".png";
			Path = UtilConstants.SHOP_ITEM_PATH;
		}
	}
}
