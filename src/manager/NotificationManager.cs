using UnityEngine;

namespace manager
{
	/// <summary>
	/// Schedules the local notifications that tell the player when something finished while the
	/// game was closed, while the player has them switched on.
	/// </summary>
	public class NotificationManager
	{
		public static readonly int FOOD_MAKING_COMPLETED_NOTIFICCATION = 1;
		public static readonly int OVEN_UPGRADE_COMPLETED_NOTIFICCATION = 2;
		public static readonly int DAILY_QUEST_REMAINING_TIME_COMPLETED_NOTIFICCATION = 3;
		public static readonly int STORY_QUEST_COMPLETED_NOTIFICCATION = 4;

		public static readonly NotificationManager instance = new NotificationManager();

		public void SendScheduleNotification(int delaySeconds, string title, string text, int id)
		{
			if (!PreferenceManager.getInstance().IsNotificationsEnabled())
			{
				return;
			}
			Debug.Log("[notification] " + id + " in " + delaySeconds + "s: " + title + " " + text);
		}
	}
}
