// Stand-in for NGUI's UITexture (a widget showing a texture; no renderer).
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;
}
