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
		public static readonly int STATUS_COMPLETED = 1;
		public static readonly int STATUS_CLAIMED = 2;

		public int Id;
		/// <summary>
		/// The GoalManager.TYPE of the actions that count towards it.
		/// </summary>
		public int Type;
		public string Title;
		public string Description;
		public string Hint;
		/// <summary>
		/// Where the goal's show button leads: a shop category or one of the GoalItem, GoalManager
		/// and ShopDataManager goal paths.
		/// </summary>
		public string GoalPath;
		/// <summary>
		/// What the goal concerns: a shop item or dog id, a gene id, or 0 for any.
		/// </summary>
		public int Value;
		/// <summary>
		/// The icon's name, or "item" / "creature" for the picture of the shop entry Value.
		/// </summary>
		public string ImgUrl;
		public bool IsShow;
		/// <summary>
		/// The room (1-based) the goal is about, 0 for none.
		/// </summary>
		public int Cage;
		public int Count;
		public int CurCount;
		public int Status;
		public bool newGoal;
		public List<RewardData> GoalReward = new List<RewardData>();

		public GoalData(IDictionary json)
		{
			Id = Util.OptInt(json, "goal_id", 0);
			Type = Util.OptInt(json, "type", 0);
			Title = Util.OptString(json, "title", string.Empty);
			Description = Util.OptString(json, "description", string.Empty);
			Hint = Util.OptString(json, "hint", string.Empty);
			GoalPath = Util.OptString(json, "path", string.Empty);
			Value = Util.OptInt(json, "value", 0);
			ImgUrl = Util.OptString(json, "img_url", string.Empty);
			IsShow = Util.OptInt(json, "is_show", 0) == 1;
			Cage = Util.OptInt(json, "cage", 0);
			Count = Util.OptInt(json, "count", 0);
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
