// Stand-in for BitBenderGames' TouchWrapper: the fingers from the engine's Input, or the held mouse as one finger.
using System.Collections.Generic;
using UnityEngine;

namespace BitBenderGames
{
	public static class TouchWrapper
	{
		public static int TouchCount => Input.touchCount > 0 ? Input.touchCount : Input.GetMouseButton(0) ? 1 : 0;

		public static List<WrappedTouch> Touches
		{
			get
			{
				List<WrappedTouch> list = new List<WrappedTouch>();
				if (Input.touchCount == 0 && Input.GetMouseButton(0))
				{
					list.Add(new WrappedTouch { Position = Input.mousePosition });
				}
				for (int i = 0; i < Input.touchCount; i++)
				{
					list.Add(new WrappedTouch { Position = Input.GetTouch(i).position });
				}
				return list;
			}
		}
	}
}
