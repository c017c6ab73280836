// Stand-in for NGUI's UILabel (a text widget; keeps its text and style, no renderer).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always,
	}

	public Effect effectStyle;
	public Color effectColor;
	public Vector2 effectDistance;
	public int fontSize;
	public Crispness keepCrispWhenShrunk;
	string mText = "";

	public string text
	{
		get => mText;
		set => mText = value ?? "";
	}
}
