using System.Collections;
using manager;
using util;

namespace data
{
	/// <summary>
	/// A room theme part (floor, wall, ceiling or model) that a room shows or the inventory holds.
	/// </summary>
	public class ThemeData : FlingerItemData
	{
		public string themeId;
		public string type;
		public string name;

		public string birdId { get; set; }

		public string Url { get; set; }

		public string Path { get; set; }

		public int cardId { get; set; }

		public ThemeData(IDictionary json)
		{
			themeId = Util.OptString(json, "theme_id", "1");
			type = Util.OptString(json, "type", string.Empty);
			name = LocalizationManager.instance.GetThemeNameById(themeId);
			if (name == string.Empty)
			{
				name = Util.OptString(json, "name", string.Empty);
			}
			Url = UtilConstants.SHOP_ITEMS_URL + themeId + ".png";
			Path = UtilConstants.SHOP_ITEM_PATH;
		}
	}
}
