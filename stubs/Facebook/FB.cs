// Stand-in for the Facebook SDK's FB: sign-in stays logged out (no Facebook service here).
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn => false;
	}
}
