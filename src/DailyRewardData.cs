using System.Collections;

/// <summary>
/// The reward of one login day: an ordinary reward or a turn of the roulette.
/// </summary>
public class DailyRewardData : RewardData
{
	public static readonly string ORDINARY = "ordinary";
	public static readonly string ROULETTE = "roulette";

	public string rewardType;
	public string day;

	public DailyRewardData(IDictionary json) : base(json)
	{
	}
}
