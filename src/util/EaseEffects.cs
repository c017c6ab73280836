using UnityEngine;

namespace util
{
	/// <summary>
	/// Easing of a progress from 0 to 1.
	/// </summary>
	public class EaseEffects
	{
		/// <summary>
		/// Exponential ease-out: fast at first, then settling on 1 (half the rest is left every
		/// tenth of the way).
		/// </summary>
		public static float ExpOutEffect(float t)
		{
			return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		}
	}
}
