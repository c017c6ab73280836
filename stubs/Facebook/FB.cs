// Stand-in for the Facebook SDK's FB: sign-in stays logged out (no Facebook service here); only a test's own call signs in.
namespace Facebook.Unity
{
	public static class FB
	{
		static bool loggedIn;

		public static bool IsLoggedIn => loggedIn;

		/// <summary>
		/// For tests only (nothing in the game, the host or the server calls it): signs the stand-in in
		/// (true) or out again (false).
		/// </summary>
		public static void SetLoggedInForTest(bool value)
		{
			loggedIn = value;
		}
	}
}
