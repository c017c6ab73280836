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
			// The player's own dogs in their room, as the dogs' bubbles and outline name that mode.
			MEADOW = viewModeUser,
			// The player's own rooms, as the room list names that mode.
			VIEW_MODE_NORMAL = viewModeUser
		}

		public static ViewMode currentViewMode = ViewMode.viewModeUser;

		public static string sizeString = "normal";
		public static string animQualityString = "high";

		/// <summary>
		/// The screen's diagonal in inches, which picks a dialog's Small, Medium or Large layout; the
		/// game runs on a phone screen.
		/// </summary>
		public static float SCREEN_DIAGONAL = UtilConstants.MOBILE_DIAGONAL;

		public static bool IsNormalMode()
		{
			return currentViewMode == ViewMode.viewModeUser;
		}
	}
}
