/// <summary>
/// Set before the game knowingly leaves the foreground (an ad, a store page), so the return is
/// not treated as the player coming back from the home screen.
/// </summary>
public class AppPaused
{
	public static bool ignoreHomeMode;
}
