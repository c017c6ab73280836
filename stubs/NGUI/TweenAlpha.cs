// Stand-in for NGUI's TweenAlpha (tweens the alpha of the widget or panel on its object).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect Rect => GetComponent<UIRect>();

	void Awake()
	{
		// Ends never set (no prefab here) hold the current value instead of the defaults.
		if (from == to && Rect != null)
		{
			from = to = Rect.alpha;
		}
	}

	protected override void OnUpdate(float factor)
	{
		if (Rect != null)
		{
			Rect.alpha = Mathf.Lerp(from, to, factor);
		}
	}
}
