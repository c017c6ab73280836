// Stand-in for NGUI's UISprite (an atlas sprite, kept by name; no renderer).
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
