// Stand-in for NGUI's UIBasicSprite (base of sprites and textures: flip and fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	public Flip flip;
	float mFill = 1f;

	public float fillAmount
	{
		get => mFill;
		set => mFill = Mathf.Clamp(value, 0f, 1f);
	}
}
