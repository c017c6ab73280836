using System.Collections;
using util;

/// <summary>
/// A level of a room: the player level it needs, how many pets it holds and how many coins its
/// pets can hold together.
/// </summary>
public class CageUpgrade
{
	public int level;
	public int userLevel;
	public int petCount;
	public int coinCap;

	public CageUpgrade(IDictionary json)
	{
		level = Util.OptInt(json, "level");
		userLevel = Util.OptInt(json, "user_level");
		petCount = Util.OptInt(json, "pet_count");
		coinCap = Util.OptInt(json, "coin_cap");
	}
}
