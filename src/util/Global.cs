namespace util
{
	/// <summary>
	/// Whose rooms the player is looking at, and the build's quality settings sent with a purchase.
	/// </summary>
	public class Global
	{
		public enum ViewMode
		{
			viewModeUser,
			viewModeFriend,
			viewModeScout,
			MEADOW
		}

		public static ViewMode currentViewMode = ViewMode.viewModeUser;

		public static string sizeString = "normal";
		public static string animQualityString = "high";

		public static bool IsNormalMode()
		{
			return currentViewMode == ViewMode.viewModeUser;
		}
	}
}
