// Stand-in for the Facebook SDK's FB: sign-in stays logged out; TestLogIn is a test-only hook (not Facebook's API) that a test calls to sign in or out.
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get; private set; }

		public static void TestLogIn(bool loggedIn = true)
		{
			IsLoggedIn = loggedIn;
		}
	}
}
