// Stand-in for Firebase Analytics: prints each event and user setting instead of sending it.
using UnityEngine.Analytics;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string ParameterLevel = "level";
		public const string ParameterValue = "value";

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			EventLog.Print("firebase LogEvent " + name, parameters);
		}

		public static void SetUserId(string id)
		{
			EventLog.Print("firebase SetUserId " + id);
		}

		public static void SetUserProperty(string name, string property)
		{
			EventLog.Print("firebase SetUserProperty " + name + "=" + property);
		}
	}
}
