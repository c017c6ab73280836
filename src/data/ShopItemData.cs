/*
 * Describes one shop item read from a JSON dictionary: prices, sale, level, category, type flags,
 * gif urls, a download url and path, and level-ranged limits. The name comes from the theme lookup
 * for wall and floor types and from the item lookup otherwise. An empty lookup result falls back
 * to the JSON name. GetITemLimitsByLevel picks the limit entry for a player level, and items sort
 * by Level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using manager;
using MiniJSON;
using util;
using UnityEngine;

namespace data
{
		public class ShopItemData : IComparable<ShopItemData>, FlingerItemData
		{
				/// <summary>
				/// Set to -1 when limit_per_cage is missing.
				/// </summary>
				public int limitPerCage;

				/// <summary>
				/// Kept in JSON order, which GetITemLimitsByLevel relies on both for the first
				/// match and for the fallback to the last entry.
				/// </summary>
				public IList<ItemLimitData> itemLimits = new List<ItemLimitData>();

				public List<string> Gif = new List<string>();

				public ShopItemData ()
				{
				}

				public ShopItemData (IDictionary shopJson)
				{
						// item_id must be present, since ToString is called on it directly. This
						// first Url is replaced further down on both branches.
						Url = shopJson ["item_id"].ToString () + ".png";
						BuyPriceFeather = Util.OptInt (shopJson, "buy_price_feather", 0);
						SalePercent = Util.OptInt (shopJson, "sale", 0);
						MaxValue = Util.OptInt (shopJson, "max_value", 0);
						ItemId = Util.OptString (shopJson, "item_id", null);
						// Type, Category and SubCategory default to the empty string rather than
						// null, because Equals is called on them below.
						Type = Util.OptString (shopJson, "type", string.Empty);

						if (Type.Equals("wall") || Type.Equals("floor"))
						{
								Name = LocalizationManager.instance.GetThemeNameById(ItemId);
						}
						else
						{
								Name = LocalizationManager.instance.GetItemNameById(ItemId);
						}
		
						if (Name == string.Empty)
						{
								Name = Util.OptString(shopJson, "name", null);
						}
						bundleName = Util.OptString(shopJson, "bundle_name", null);
						bundleVersion = Util.OptInt(shopJson, "bundle_version", 0);
						Level = Util.OptInt(shopJson, "level", 0);
						Price = Util.OptInt(shopJson, "price", 0);
						Category = Util.OptString(shopJson, "category", string.Empty);
						SubCategory = Util.OptString(shopJson, "subcategory", string.Empty);
						Description = Util.OptString(shopJson, "description", null);
						UnusedCount = Util.OptInt(shopJson, "unused_count", 0);
						IsLocked = Util.OptInt(shopJson, "locked", 0) == 1;
						IsReleased = Util.OptInt(shopJson, "released", 0) == 1;
						HasItem = Util.OptInt(shopJson, "has_item", 0) == 1;
						IsNew = Util.OptInt(shopJson, "is_new", 0) == 1;
						IsSpecial = Util.OptInt(shopJson, "special", 0) == 1;
						IsStandalone = Util.OptInt(shopJson, "standalone", 0) == 1;
						IsAnimated = Util.OptInt(shopJson, "is_animate", 0) == 1;
						IsInteraction = Util.OptInt(shopJson, "is_interaction", 0) == 1;
						// Only a position_type of exactly backwall marks a wall item.
						IsWallItem = Util.OptString(shopJson, "position_type", string.Empty).Equals("backwall");
						// A carpet is the item the shop's carpet tab lists: decoration, subcategory carpet.
						IsDecorCarpet = (Category + "_" + SubCategory).Equals(ShopDataManager.CATEGORY_DECOR_CARPET);
						IsFeed=Type.Equals ("food")? true : false;
						IsTypeNest=Type.Equals ("nest")? true : false;
						IsTypeTV=Type.Equals ("tv")? true : false;
						// gif holds JSON text that is parsed a second time. A value that does not
						// parse to an array adds no urls.
						if (shopJson.Contains("gif"))
						{
								var urls = Json.Deserialize(shopJson["gif"].ToString()) as IList;
								for (var i = 0; urls != null && i < urls.Count; i++)
								{
										Gif.Add(urls[i].ToString());
								}
						}
			
						// Only type background uses the background address and path, and every
						// other type uses the item ones.
						if (Type.Equals("background") )
						{
								Url = UtilConstants.SHOP_BACKGROUNDS_URL + ItemId + ".png";
								Path = UtilConstants.SHOP_BACKGROUND_PATH;
								
						}
						else
						{
								Url = UtilConstants.SHOP_ITEMS_URL + ItemId + ".png";
								Path = UtilConstants.SHOP_ITEM_PATH;
						}
			
						// This test looks at Category, not Type, so these three values stay 0 only
						// for the background category.
						if (!this.Category.Equals("background"))
						{
								BuyExp = Util.OptInt(shopJson, "buy_exp", 0);
								SellPriceCoins = Util.OptInt(shopJson, "sell_price_coins", 0);
								SellPriceFeather = Util.OptInt(shopJson, "sell_price_feather", 0);
						}
						// A null item_limit leaves itemLimits empty.
						List<object> limits = (List<object>)shopJson ["item_limit"];
						if (limits != null) {
								for (int i = 0; i < limits.Count; i++) {
										ItemLimitData itemData=new ItemLimitData((IDictionary)limits[i]);
										this.itemLimits.Add (itemData);
								}
						}
						limitPerCage=Util.OptInt(shopJson,"limit_per_cage",-1);
				}

				public string birdId { get; set; }

				public string Url { get; set; }

				public string Path { get; set; }

				public int cardId { get; set; }

				public string ItemId { get; private set; }

				public string Name { get; private set; }

				public int MaxValue { get; private set; }

				public string Description { get; private set; }

				public string bundleName { get; private set; }

				public int bundleVersion { get; private set; }

				public int Level { get; private set; }

				public int Price { get; private set; }

				public int BuyPriceFeather { get; private set; }

				public int BuyExp { get; private set; }

				public int SellPriceCoins { get; private set; }

				public int SellPriceFeather { get; private set; }

				public int SalePercent { get; private set; }

		
				public string Category { get; private set; }

				public string SubCategory { get; private set; }

				public bool IsStandalone { get; private set; }

				public bool IsAnimated { get; private set; }

				public bool IsInteraction { get; private set; }

				public bool IsWallItem { get; private set; }

				public bool IsDecorCarpet { get; private set; }

				public string Type { get; private set; }

				public bool IsReleased { get; private set; }

				public bool IsLocked { get; private set; }

				public bool HasItem { set; get; }

				public int UnusedCount { get; private set; }

				public bool IsNew { get; private set; }

				public bool IsSpecial { get; private set; }

				public bool IsFeed { get; private set; }

				public bool IsTypeNest { get; private set; }

				public bool IsTypeTV { get; private set; }

				/// <summary>
				/// Uses the same rule as the dog price. For example, BuyPriceFeather 90 at 25
				/// percent with Price 0 gives 90 - 22.5 = 67.5, returned as 67.
				/// </summary>
				public int SalePrice {
						get {
								if (Price > 0) {
										return (int)((double)Price - ((double)Price * ((double)this.SalePercent / 100)));
								} else {
										return (int)((double)this.BuyPriceFeather - ((double)this.BuyPriceFeather * ((double)this.SalePercent / 100)));
								}

						}
				}

				public bool UnderSale {
						get {
								return SalePercent > 0;
						}
				}

				/// <summary>
				/// Returns the first limit whose range from minLevel to maxlevel, both ends
				/// inclusive, contains userLevel. If none matches it returns the last entry, and
				/// with no entries it returns null. For example, ranges 1-10 and 11-20 give the
				/// second entry for level 15 and also for level 30.
				/// </summary>
				public ItemLimitData GetITemLimitsByLevel(int userLevel)
				{
						ItemLimitData itemData = null;
						if (itemLimits.Count > 0) {
								for (int i = 0; i < itemLimits.Count; i++) {		
										if (userLevel >= itemLimits [i].minLevel && userLevel <= itemLimits [i].maxlevel) {
												itemData = itemLimits [i];
												break;
										}
								}
								if (itemData == null) {
										itemData = itemLimits [itemLimits.Count - 1];
								}
						} 
						return itemData;
				}

				/// <summary>
				/// Orders by Level ascending, the same way as ShopBirdData.
				/// </summary>
				public int CompareTo(ShopItemData itemData)
				{
						if (this.Level < itemData.Level) {
								return -1;
						} else if (this.Level > itemData.Level) {
								return 1;
						} else {
								return 0;
						}
				}
		}
}
