// Stand-in for NGUI's UIPanel (groups widgets, clips and scrolls them; no renderer).
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public Vector2 clipOffset;
	float mAlpha = 1f;

	public override float alpha
	{
		get => mAlpha;
		set => mAlpha = Mathf.Clamp(value, 0f, 1f);
	}

	public Transform cachedTransform => transform;

	public GameObject cachedGameObject => gameObject;

	public float width => GetViewSize().x;

	public float height => GetViewSize().y;

	/// <summary>
	/// Always gives the screen size in this stub, unlike NGUI, which gives a clipped panel's clip
	/// region size.
	/// </summary>
	public Vector2 GetViewSize() => new Vector2(Screen.width, Screen.height);

	public void Refresh()
	{
	}

	public void Invalidate(bool includeChildren)
	{
	}

	internal static void Move(Transform t, Vector3 pos)
	{
		UIPanel p = t.GetComponent<UIPanel>();
		if (p != null)
		{
			p.clipOffset = new Vector2(p.clipOffset.x + t.localPosition.x - pos.x, p.clipOffset.y + t.localPosition.y - pos.y);
		}
		t.localPosition = pos;
	}
}
