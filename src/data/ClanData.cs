/*
 * Builds a club from JSON: its id, UserData.NO_CLAN_ID when absent, and a MemberData per member
 * entry, with missing fields read as empty.
 */
using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// The user's club and its members with their roles.
	/// </summary>
	public class ClanData
	{
		public class MemberData
		{
			public string userId;
			public string role;
		}

		public string clanId;
		private List<MemberData> members = new List<MemberData>();

		public ClanData(IDictionary json)
		{
			clanId = Util.OptString(json, "clan_id", UserData.NO_CLAN_ID);
			// A missing or non-list "members" leaves the club with no members.
			IList membersJson = json["members"] as IList;
			if (membersJson != null)
			{
				for (int i = 0; i < membersJson.Count; i++)
				{
					IDictionary memberJson = (IDictionary)membersJson[i];
					members.Add(new MemberData { userId = Util.OptString(memberJson, "user_id", string.Empty), role = Util.OptString(memberJson, "role", string.Empty) });
				}
			}
		}

		/// <summary>
		/// Returns the held list itself, so changes to it reach this club.
		/// </summary>
		public List<MemberData> getMembersDataList()
		{
			return members;
		}
	}
}
