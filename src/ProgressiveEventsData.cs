using System.Collections;

/// <summary>
/// A progressive event of the config (such as inviting friends on Facebook); the user's own
/// progress in it is a UserProgressiveEvent with the same id.
/// </summary>
public class ProgressiveEventsData
{
	public int id;
	public string name;

	public ProgressiveEventsData(IDictionary json)
	{
		id = util.Util.OptInt(json, "progressive_event_id");
		name = util.Util.OptString(json, "name");
	}
}
