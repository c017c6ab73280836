using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A progressive event of the config (such as inviting friends on Facebook); the user's own
/// progress in it is a UserProgressiveEvent with the same id.
/// </summary>
public class ProgressiveEventsData
{
	public int id;
	public string name;
	/// <summary>
	/// The event's steps in order: each step's id and the reward for reaching it.
	/// </summary>
	public List<int> stepIds = new List<int>();
	public List<RewardData> stepRewards = new List<RewardData>();

	public ProgressiveEventsData(IDictionary json)
	{
		id = util.Util.OptInt(json, "progressive_event_id");
		name = util.Util.OptString(json, "name");
		IList steps = json["steps"] as IList ?? new ArrayList();
		foreach (IDictionary step in steps)
		{
			stepIds.Add(util.Util.OptInt(step, "step_id"));
			stepRewards.Add(new RewardData((IDictionary)step["reward"]));
		}
	}
}
