// Stand-in for NGUI's TweenPosition (tweens its transform's local position).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	void Awake()
	{
		// Ends never set (no prefab here) hold the current value instead of the defaults.
		if (from.Equals(to))
		{
			from = to = transform.localPosition;
		}
	}

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}
