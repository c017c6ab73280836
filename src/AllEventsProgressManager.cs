/// <summary>
/// Names of the progressive events, as keys of the config's progressive event table.
/// </summary>
public class AllEventsProgressManager
{
	public static readonly string EVENT_NAME_FB_INVITE = "fb_invite";
}
