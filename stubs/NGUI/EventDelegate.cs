// Stand-in for NGUI's EventDelegate (a callback kept in a widget's event list).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
		{
			if (d.mCallback == callback)
			{
				return;
			}
		}
		list.Add(new EventDelegate { mCallback = callback });
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			if (list.Contains(d))
			{
				d.mCallback?.Invoke();
			}
		}
	}
}
