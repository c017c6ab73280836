/*
 * Maps each event name to one combined delegate in a static dictionary; removing every listener
 * leaves a null entry, which TriggerEvent skips, as it does unknown names.
 */
using System;
using System.Collections.Generic;

namespace manager
{
	/// <summary>
	/// Named game events: game code triggers them, the tutorial listens for them.
	/// </summary>
	public class EventManager
	{
		private static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

		public static void StartListening(string eventName, Action listener)
		{
			Action current;
			listeners.TryGetValue(eventName, out current);
			// For a new name current stays null, and null plus listener is just listener.
			listeners[eventName] = current + listener;
		}

		public static void StopListening(string eventName, Action listener)
		{
			Action current;
			if (listeners.TryGetValue(eventName, out current))
			{
				listeners[eventName] = current - listener;
			}
		}

		public static void TriggerEvent(string eventName)
		{
			Action current;
			if (listeners.TryGetValue(eventName, out current) && current != null)
			{
				current();
			}
		}
	}
}
