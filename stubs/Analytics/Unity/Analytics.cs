// Stand-in for Unity Analytics: prints each event and user setting instead of sending it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			EventLog.Print("unity CustomEvent " + customEventName, eventData);
		}

		public static void SetUserId(string userId)
		{
			EventLog.Print("unity SetUserId " + userId);
		}

		public static void SetUserBirthYear(int birthYear)
		{
			EventLog.Print("unity SetUserBirthYear " + birthYear);
		}

		public static void SetUserGender(Gender gender)
		{
			EventLog.Print("unity SetUserGender " + gender);
		}
	}
}
