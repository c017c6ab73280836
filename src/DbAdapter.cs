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

	public void CreateOrUpdateGoal(GoalData goalData)
	{
		Dictionary<string, object> goals = Json.Deserialize(PlayerPrefs.GetString(KEY_GOALS, "{}")) as Dictionary<string, object> ?? new Dictionary<string, object>();
		goals[goalData.Id.ToString()] = new Dictionary<string, object> { { "status", goalData.Status }, { "cur_count", goalData.CurCount } };
		PlayerPrefs.SetString(KEY_GOALS, Json.Serialize(goals));
		PlayerPrefs.Save();
	}
}
