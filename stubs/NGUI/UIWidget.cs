// Stand-in for NGUI's UIWidget (a rectangle with color, size and depth; no renderer).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha
	{
		get => color.a;
		set => color.a = Mathf.Clamp(value, 0f, 1f);
	}

	public Vector2 localSize => new Vector2(width, height);

	public Bounds CalculateBounds() => new Bounds(Vector3.zero, new Vector3(width, height, 0f));
}
