using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A gift a friend sent: its rewards and the seconds left until it can be claimed.
	/// </summary>
	public class GiftData
	{
		public int Id;
		public int ClaimTime;
		public List<RewardData> rewardList = new List<RewardData>();

		public GiftData(IDictionary json)
		{
			Id = Util.OptInt(json, "user_gift_id", 0);
			ClaimTime = Util.OptInt(json, "claim_time", 0);
			IList rewards = json["rewards"] as IList;
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					rewardList.Add(new RewardData((IDictionary)rewards[i]));
				}
			}
		}
	}
}
