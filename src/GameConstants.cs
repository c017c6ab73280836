/// <summary>
/// Shared integer constants: zero, and the number of seconds in a minute.
/// </summary>
public class GameConstants
{
	public static readonly int ZERO = 0;
	public static readonly int MINUTE_TO_SECOUND = 60;
}
