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
