using System.Collections.Generic;
using data;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The game's local store of goal progress: each goal's status and count by goal id, kept as one
/// JSON object in the player preferences.
/// </summary>
public class DbAdapter
{
	private static readonly string KEY_GOALS = "db.goals";

	private static DbAdapter instance;

	public static DbAdapter GetInstance()
	{
		if (instance == null)
		{
			instance = new DbAdapter();
		}
		return instance;
	}

	/// <summary>
	/// Gives a goal its stored status and count, if it has them.
	/// </summary>
	public void ReadGoal(GoalData goalData)
	{
		Dictionary<string, object> goals = Json.Deserialize(PlayerPrefs.GetString(KEY_GOALS, "{}")) as Dictionary<string, object> ?? new Dictionary<string, object>();
		Dictionary<string, object> goal = goals.ContainsKey(goalData.Id.ToString()) ? goals[goalData.Id.ToString()] as Dictionary<string, object> : null;
		if (goal != null)
		{
			goalData.Status = System.Convert.ToInt32(goal["status"]);
			goalData.CurCount = System.Convert.ToInt32(goal["cur_count"]);
		}
	}

	public void CreateOrUpdateGoal(GoalData goalData)
	{
		Dictionary<string, object> goals = Json.Deserialize(PlayerPrefs.GetString(KEY_GOALS, "{}")) as Dictionary<string, object> ?? new Dictionary<string, object>();
		goals[goalData.Id.ToString()] = new Dictionary<string, object> { { "status", goalData.Status }, { "cur_count", goalData.CurCount } };
		PlayerPrefs.SetString(KEY_GOALS, Json.Serialize(goals));
		PlayerPrefs.Save();
	}
}
