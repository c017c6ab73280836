using UnityEngine;

/// <summary>
/// The room's TV: it shows noise, or a cartoon while dogs watch it.
/// </summary>
public class TVItem : WatchableItem
{
	public static readonly string NOISE = "noise";

	public UITexture screen;

	/// <summary>
	/// The names of the cartoons the TV can show.
	/// </summary>
	public string[] cartoons = new string[0];

	public bool isCartoonOn;

	/// <summary>
	/// A TV in the room is on: it shows noise until a dog watches.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		isOn = true;
	}

	public string GetRandomGif()
	{
		return cartoons.Length == 0 ? NOISE : cartoons[Random.Range(0, cartoons.Length)];
	}

	public void ShowCartoon(string gif)
	{
		screen.mainTexture = Resources.Load<Texture>("Cartoons/" + gif);
	}
}
