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
		public string subCategory;
		/// <summary>
		/// The shop pack whose pictures the item is drawn with.
		/// </summary>
		public string packId;
		/// <summary>
		/// Dogs stand on it (a room keeps at least one).
		/// </summary>
		public bool isStandable;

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
			subCategory = Util.OptString(json, "subcategory", string.Empty);
			packId = Util.OptString(json, "pack_id", string.Empty);
			isStandable = Util.OptInt(json, "standable", 0) == 1;
			Url = UtilConstants.SHOP_ITEMS_URL + itemId + ".png";
			Path = UtilConstants.SHOP_ITEM_PATH;
		}
	}
}
