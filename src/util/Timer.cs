using UnityEngine;

namespace util
{
	/// <summary>
	/// Counts game time while the game scene ticks it (GameScene.AddUpdateable) and calls
	/// completeTimerHandler each time the period has passed; a repeating timer starts over, another
	/// one stops.
	/// </summary>
	public class Timer
	{
		public event TimerCompleteHandler completeTimerHandler;

		private readonly float time;
		private readonly bool repeat;
		private float elapsed;
		private bool running;

		public Timer(float time, bool repeat, bool running = true)
		{
			this.time = time;
			this.repeat = repeat;
			this.running = running;
		}

		public void start()
		{
			running = true;
		}

		public void pause()
		{
			running = false;
		}

		public void Update()
		{
			if (!running)
			{
				return;
			}
			elapsed += Time.deltaTime;
			while (running && elapsed >= time)
			{
				elapsed -= time;
				running = repeat;
				if (completeTimerHandler != null)
				{
					completeTimerHandler();
				}
				if (time <= 0)
				{
					break;
				}
			}
		}
	}
}
