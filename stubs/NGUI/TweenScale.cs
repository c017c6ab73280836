// Stand-in for NGUI's TweenScale (tweens its transform's local scale).
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	void Awake()
	{
		// Ends never set (no prefab here) hold the current value instead of the defaults.
		if (from.Equals(to))
		{
			from = to = transform.localScale;
		}
	}

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
