using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// A friend request between the player and another user: FromTo says whether the other user sent
	/// it to the player (REQUEST_STATE_FROM) or the player sent it (REQUEST_STATE_TO).
	/// </summary>
	public class FriendRequestData
	{
		public static readonly string REQUEST_STATE_FROM = "from";
		public static readonly string REQUEST_STATE_TO = "to";

		public string Id;
		public string Name;
		public int Level;
		public string Avatar;
		public string FromTo;

		public FriendRequestData(IDictionary json)
		{
			Id = Util.OptString(json, "uid", string.Empty);
			Name = Util.OptString(json, "first_name", string.Empty);
			Level = Util.OptInt(json, "level", 1);
			Avatar = Util.OptString(json, "pic_url", string.Empty);
			FromTo = Util.OptString(json, "from_to", REQUEST_STATE_FROM);
		}
	}
}
