/*
 * Reads a club level from JSON, defaulting to 1, and one ClubBoostData per entry of "boosts"; a
 * missing or non-list "boosts" leaves the list empty.
 */
using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A club level and the boosts it gives.
	/// </summary>
	public class ClanLevelData
	{
		public int Level;
		public IList<ClubBoostData> ClanBoostsList = new List<ClubBoostData>();

		public ClanLevelData(IDictionary json)
		{
			Level = Util.OptInt(json, "level", 1);
			IList boosts = json["boosts"] as IList;
			if (boosts != null)
			{
				for (int i = 0; i < boosts.Count; i++)
				{
					ClanBoostsList.Add(new ClubBoostData((IDictionary)boosts[i]));
				}
			}
		}
	}
}
