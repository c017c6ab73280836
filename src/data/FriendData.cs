using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// A player shown in the friends list (the user has one for himself too).
	/// </summary>
	public class FriendData
	{
		public string Id;
		public int Level;
		public string FirstName;
		public string LastName;
		public long Experience;
		public string ThumbUrl;
		public IList<CageData> Cages = new List<CageData>();

		public FriendData()
		{
		}

		public FriendData(IDictionary json)
		{
			Id = Util.OptString(json, "uid", string.Empty);
			Level = Util.OptInt(json, "level", 1);
			FirstName = Util.OptString(json, "first_name", string.Empty);
			LastName = Util.OptString(json, "last_name", string.Empty);
			Experience = Util.OptLong(json, "experience", 0);
			ThumbUrl = Util.OptString(json, "pic_url", string.Empty);
			// A friend's rooms, with their dogs, for a visit.
			IList cagesJson = json["user_cages"] as IList;
			for (int i = 0; cagesJson != null && i < cagesJson.Count; i++)
			{
				Cages.Add(new CageData((IDictionary)cagesJson[i], i));
			}
		}
	}
}
