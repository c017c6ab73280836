using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A special offer made to the user: a bundle of rewards sold for diamonds or real money
	/// (Sku) until EndDate runs out.
	/// </summary>
	public class OfferData
	{
		public int UserOfferId;
		public string OfferId;
		public string Name;
		public string Description;
		public float Price;
		public float DiscountPrice;
		public bool isDiamondCurrency;
		public string Sku;
		/// <summary>
		/// Seconds left.
		/// </summary>
		public long EndDate;
		/// <summary>
		/// The kind of offer ("pick_dog": the player picks a dog from the almanac).
		/// </summary>
		public string OfferType;
		/// <summary>
		/// 0 for an offer shown to the player; SpecialOfferManager.HIDDEN_VALUE_FOR_RESPIN_FLOW for
		/// one given again to a player who bought it before.
		/// </summary>
		public int IsHidden;
		/// <summary>
		/// Seconds until a bought offer may be had again.
		/// </summary>
		public long RepeatCoolDown;
		/// <summary>
		/// When the offer was last bought (server time in seconds), 0 if never.
		/// </summary>
		public long boughtDate;
		/// <summary>
		/// Seconds the offer lasts from CreateDate (server time); negative when EndDate rules.
		/// </summary>
		public long Duration;
		public long CreateDate;
		public List<RewardData> rewardsList = new List<RewardData>();

		public OfferData(IDictionary json)
		{
			UserOfferId = Util.OptInt(json, "user_offer_id", 0);
			OfferId = Util.OptString(json, "offer_id", string.Empty);
			Name = Util.OptString(json, "name", string.Empty);
			Description = Util.OptString(json, "description", string.Empty);
			Price = Util.OptFloat(json, "price", 0);
			DiscountPrice = Util.OptFloat(json, "discount_price", Price);
			isDiamondCurrency = Util.OptString(json, "currency", string.Empty).Equals("diamond");
			Sku = Util.OptString(json, "sku", string.Empty);
			EndDate = Util.OptLong(json, "end_date", 0);
			OfferType = Util.OptString(json, "offer_type", string.Empty);
			IsHidden = Util.OptInt(json, "is_hidden", 0);
			RepeatCoolDown = Util.OptLong(json, "repeat_cool_down", 0);
			boughtDate = Util.OptLong(json, "bought_date", 0);
			Duration = Util.OptLong(json, "duration", -1);
			CreateDate = Util.OptLong(json, "create_date", 0);
			IList rewards = json["rewards"] as IList;
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					rewardsList.Add(new RewardData((IDictionary)rewards[i]));
				}
			}
		}
	}
}
