using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A pack of rewards: one the shop sells (bought with coins or diamonds, or for watching an
	/// ad) or one the user owns, which unlocks after a wait.
	/// </summary>
	public class ChestData : FlingerItemData
	{
		public static readonly string TYPE_WATCH = "watch";
		/// <summary>
		/// A pack of one currency (its first reward), shown by its amount.
		/// </summary>
		public static readonly string TYPE_RESOURCE = "resource";
		public static readonly string CURRENCY_DIMOND = "diamond";

		public int id;
		public string name;
		public string type;
		public int price;
		public string priceCurrency;
		/// <summary>
		/// -1 while the user does not own this chest.
		/// </summary>
		public int userChestId;
		/// <summary>
		/// -1 while no claim of this chest is under way.
		/// </summary>
		public int userChestClaimId;
		public bool isOpened;
		public int remainingTime;
		public int remainingTimeTillUnlock;
		public List<RewardData> rewardList = new List<RewardData>();
		/// <summary>
		/// What tapping the chest's cell does now (one of ChestManager's modes).
		/// </summary>
		public string currontMode;
		public FlingerItem flingerItem;

		public string birdId { get; set; }

		public string Url { get; set; }

		public string Path { get; set; }

		public int cardId { get; set; }

		public ChestData(IDictionary json)
		{
			id = Util.OptInt(json, "chest_id", 0);
			name = Util.OptString(json, "name", string.Empty);
			type = Util.OptString(json, "type", string.Empty);
			price = Util.OptInt(json, "price", 0);
			priceCurrency = Util.OptString(json, "price_currency", string.Empty);
			userChestId = Util.OptInt(json, "user_chest_id", -1);
			userChestClaimId = Util.OptInt(json, "user_chest_claim_id", -1);
			isOpened = Util.OptInt(json, "is_opened", 0) == 1;
			remainingTime = Util.OptInt(json, "remaining_time", 0);
			remainingTimeTillUnlock = Util.OptInt(json, "remaining_time_till_unlock", 0);
			IList rewards = json["rewards"] as IList;
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					rewardList.Add(new RewardData((IDictionary)rewards[i]));
				}
			}
			Url = UtilConstants.SHOP_CHEST_URL + id + ".png";
			Path = UtilConstants.SHOP_CHEST_PATH;
		}
	}
}
