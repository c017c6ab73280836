using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A goal the user works towards and the rewards for completing it.
	/// </summary>
	public class GoalData
	{
		public int Id;
		public string Title;
		public List<RewardData> GoalReward = new List<RewardData>();

		public GoalData(IDictionary json)
		{
			Id = Util.OptInt(json, "goal_id", 0);
			Title = Util.OptString(json, "title", string.Empty);
			IList rewards = json["rewards"] as IList;
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					GoalReward.Add(new RewardData((IDictionary)rewards[i]));
				}
			}
		}
	}
}
