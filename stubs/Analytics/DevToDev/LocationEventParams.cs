// Stand-in for the DevToDev SDK's LocationEventParams: the details of one progression event.
using System.Collections.Generic;

namespace DevToDev
{
	public class LocationEventParams
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetDifficulty(int difficulty)
		{
			values["difficulty"] = difficulty;
		}

		public void SetDuration(long duration)
		{
			values["duration"] = duration;
		}

		public void SetSuccessfulCompletion(bool success)
		{
			values["success"] = success;
		}

		public void SetSpent(Dictionary<string, int> spent)
		{
			values["spent"] = spent;
		}

		public void SetEarned(Dictionary<string, int> earned)
		{
			values["earned"] = earned;
		}
	}
}
