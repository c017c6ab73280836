/*
 * Describes one dog offered in the shop, filled from a JSON dictionary by init. The data covers
 * prices, sale, experience, rarity, genes and flags, plus a ShopBirdDataProperties when
 * body_properties is present. Title, description, species name and gene name come from
 * LocalizationManager first and use the JSON text only when the lookup returns an empty string.
 * SalePrice discounts Price, or BuyPriceFeather when Price is 0 or less, and instances sort by
 * Level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using util;
using manager;
using UnityEngine;

namespace data
{
		public class ShopBirdData : IComparable<ShopBirdData>, FlingerItemData
		{
				/// <summary>
				/// Null unless the JSON passed to init had body_properties.
				/// </summary>
				public ShopBirdDataProperties shopBirdDataProperties;

				/// <summary>
				/// Leaves every property at its default until init runs.
				/// </summary>
				public ShopBirdData ()
				{
				}

				public ShopBirdData (IDictionary jsonBirdData)
				{
						this.init (jsonBirdData);
				}

				public string birdId { get; set; }

				public string Url { get; set; }

				public string Path { get; set; }

				public int cardId { get; set; }

				public string Title { get; private set; }

				public string bundleName { get; private set; }

				public int bundleVersion { get; private set; }

				public int MaxValue { get; private set; }

				public int Level { get; private set; }

				public int Price { get; private set; }

				public int BreedPriceTokens { get; private set; }

				public int CardCount { get; private set; }

				public int RarityId { get; private set; }

				public int TokenId { get; private set; }

				public int BoneCount { get; private set; }

				public int TokenIcon { get; private set; }

				public int Capacity { get; private set; }

				public int BuyPriceFeather { get; private set; }

				public int BuyExp { get; private set; }

				public int SellExp { get; private set; }

				public int SellPriceCoins { get; private set; }

				public int SellPriceFeather { get; private set; }

				/// <summary>
				/// Seconds left while the dog is offered as a new dog (NewDogDialog counts it down).
				/// </summary>
				public long sellEndDate;

				public int SalePercent { get; private set; }

				public bool IsReleased { get; private set; }

				public bool IsLocked { get; private set; }

				public bool IsNew { get; private set; }
		
				public bool IsSpecial { get; private set; }

				/// <summary>
				/// Specie, CurrentCount and MaxCount can be set from outside but read only inside
				/// this class.
				/// </summary>
				public int Specie { private get; set; }

				public int CurrentCount { private get; set; }

				public int MaxCount { private get; set; }

				public string Subcategory { get; private set; }

				public int geneId { get; private set; }

				public int fatherGeneId{get;private set;}

				public int motherGeneId{get;private set;}

				public string specieName { get; private set; }

				public string geneName { get; private set; }

				public string description { get; private set; }

				public bool unlockedAndOwned { set; get; }

				/// <summary>
				/// The discount is an integer percent and the result is truncated. For example,
				/// Price 250 at SalePercent 15 gives 250 - 37.5 = 212.5, returned as 212. A percent
				/// over 100 gives a negative price.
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
				/// Can run again on an existing instance and overwrites every field it reads.
				/// shopBirdDataProperties is the exception: it keeps its old value when
				/// body_properties is absent. unlockedAndOwned is never touched here.
				/// </summary>
				public void init (IDictionary jsonBirdData)
				{
						this.birdId = Util.OptString (jsonBirdData, "parrot_id", null);
						this.Specie = Util.OptInt (jsonBirdData, "specie", 0);
						// The description is looked up by species number, while the title below is
						// looked up by the dog id.
						description = LocalizationManager.instance.GetDogDecriptionBySpecie (this.Specie.ToString ());
						if (description == string.Empty) {
								description = Util.OptString (jsonBirdData, "description", null);
						}
						Title = LocalizationManager.instance.GetDogTitleById (this.birdId);

						if (Title == string.Empty) {
								Title = Util.OptString (jsonBirdData, "title", null);
						}

						// A missing bundle_name gives "dalmatian" and a missing bundle_version
						// gives 1, unlike the 0 or null defaults used elsewhere.
						bundleName = Util.OptString (jsonBirdData, "bundle_name", "dalmatian");
						bundleVersion = Util.OptInt (jsonBirdData, "bundle_version", 1);
						Level = Util.OptInt (jsonBirdData, "level", 0);
						Price = Util.OptInt (jsonBirdData, "price", 0);
						BreedPriceTokens = Util.OptInt (jsonBirdData, "breed_price_tokens", 0);
						BuyPriceFeather = Util.OptInt (jsonBirdData, "buy_price_feather", 0);
						SellPriceFeather = Util.OptInt (jsonBirdData, "sell_price_feather", 0);
						sellEndDate = Util.OptLong (jsonBirdData, "sell_end_date", 0);
						this.cardId = Util.OptInt (jsonBirdData, "card_id", 0);
						CardCount = Util.OptInt (jsonBirdData, "card_count", 0);		
						RarityId = Util.OptInt (jsonBirdData, "rarity_id", 0);
						this.TokenId = Util.OptInt (jsonBirdData, "token_id", 0);
						this.TokenIcon = Util.OptInt (jsonBirdData, "token_icon", 0);
						this.specieName = LocalizationManager.instance.GetDogSpecieNameBySpecie (Specie.ToString ());

						if (this.specieName == string.Empty) {
								// Like the other fallbacks, a missing "specie_name" leaves this null
								// when localization returns empty.
								this.specieName = Util.OptString (jsonBirdData, "specie_name", null);
						}
						this.geneId = Util.OptInt (jsonBirdData, "gene", 0);
						this.geneName = LocalizationManager.instance.GetGeneNameById (geneId);
						if (geneName == string.Empty) {
								geneName = Util.OptString (jsonBirdData, "gene_name", null);
						}
						BoneCount = Util.OptInt (jsonBirdData, "bone_count", 0);
						SalePercent = Util.OptInt (jsonBirdData, "sale", 0);
						BuyExp = Util.OptInt (jsonBirdData, "buy_exp", 0);
						this.SellExp = Util.OptInt (jsonBirdData, "sell_exp", 0);
						// Each boolean flag is true only when its value is exactly 1.
						IsLocked = Util.OptInt (jsonBirdData, "locked", 0) == 1;
						IsReleased = Util.OptInt (jsonBirdData, "released", 0) == 1;
						MaxValue = Util.OptInt (jsonBirdData, "max_value", 0);
						CurrentCount = Util.OptInt (jsonBirdData, "current_count", 0);
						MaxCount = Util.OptInt (jsonBirdData, "max_count", 0);
						Subcategory = Util.OptString (jsonBirdData, "subcategory", null);
						IsNew = Util.OptInt (jsonBirdData, "is_new", 0) == 1;
						IsSpecial = Util.OptInt (jsonBirdData, "special", 0) == 1;
						Capacity = Util.OptInt (jsonBirdData, "capacity", 0);
						this.fatherGeneId=Util.OptInt(jsonBirdData,"father_gene_id",0);
						this.motherGeneId=Util.OptInt (jsonBirdData,"mother_gene_id",0);
						// The Url is the shared shop address, the id and .png, so a null id leaves
						// just the address and .png.
						this.Url = UtilConstants.SHOP_BIRDS_URL + this.birdId + ".png";
						this.Path = UtilConstants.SHOP_BIRD_PATH;

						if (jsonBirdData.Contains("body_properties"))
														this.shopBirdDataProperties = new ShopBirdDataProperties ((IDictionary)jsonBirdData ["body_properties"]);
				}
				
				/// <summary>
				/// Orders by Level only, ascending. Equal levels compare as 0, so a sort does not
				/// keep their relative order.
				/// </summary>
				public int CompareTo(ShopBirdData birdData)
				{
						if (this.Level < birdData.Level) {
								return -1;
						} else if (this.Level > birdData.Level) {
								return 1;
						} else {
								return 0;
						}
				}
		}
}
