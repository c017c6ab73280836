using System.Collections;
using util;

/// <summary>
/// A level of a room: the player level it needs, its price, how many pets it holds and how many
/// coins its pets can hold together.
/// </summary>
public class CageUpgrade
{
	public int level;
	public int userLevel;
	public int price;
	public int petCount;
	public int coinCap;

	public CageUpgrade(IDictionary json)
	{
		level = Util.OptInt(json, "level");
		userLevel = Util.OptInt(json, "user_level");
		price = Util.OptInt(json, "price");
		petCount = Util.OptInt(json, "pet_count");
		coinCap = Util.OptInt(json, "coin_cap");
	}
}
