using System.Collections;
using System.Collections.Generic;
using data;

namespace manager
{
	/// <summary>
	/// Holds the friend requests the player received, as sent with the user info.
	/// </summary>
	public class FriendsManager
	{
		private static FriendsManager instance;

		public List<FriendData> friendRequests = new List<FriendData>();

		public static FriendsManager GetInstance()
		{
			if (instance == null)
			{
				instance = new FriendsManager();
			}
			return instance;
		}

		public void InitFriendRequestLists(IList<object> requestsJson)
		{
			friendRequests.Clear();
			if (requestsJson == null)
			{
				return;
			}
			foreach (object request in requestsJson)
			{
				friendRequests.Add(new FriendData((IDictionary)request));
			}
		}
	}
}
