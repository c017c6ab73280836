using System;
using System.Collections;
using System.Collections.Generic;
using data;

namespace manager
{
	/// <summary>
	/// Holds the friend requests the player received and sent, as sent with the user info, and answers them.
	/// </summary>
	public class FriendsManager
	{
		private static FriendsManager instance;

		/// <summary>
		/// The requests other users sent to the player and the player hasn't answered yet.
		/// </summary>
		public List<FriendRequestData> receivedRequestsList = new List<FriendRequestData>();

		/// <summary>
		/// The requests the player sent, waiting for the other user's answer.
		/// </summary>
		public List<FriendRequestData> sentRequestsList = new List<FriendRequestData>();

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
			receivedRequestsList.Clear();
			sentRequestsList.Clear();
			if (requestsJson == null)
			{
				return;
			}
			foreach (object request in requestsJson)
			{
				FriendRequestData requestData = new FriendRequestData((IDictionary)request);
				if (requestData.FromTo == FriendRequestData.REQUEST_STATE_FROM)
				{
					receivedRequestsList.Add(requestData);
				}
				else
				{
					sentRequestsList.Add(requestData);
				}
			}
		}

		/// <summary>
		/// Makes the request's sender a friend; onAccepted runs on the main thread once the server
		/// has answered with the new friend.
		/// </summary>
		public void AcceptFriendrequest(FriendRequestData requestData, Action onAccepted)
		{
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += (object json) => GlobalScene.instance.RunOnMainThread(delegate
			{
				receivedRequestsList.Remove(requestData);
				DataManager.GetInstanse().userData.friendsDataList.Add(new FriendData((IDictionary)((IDictionary)json)["friend"]));
				onAccepted();
			});
			HttpClientManager.getInstance().AcceptFriendRequest(requestData.Id, requestObject);
		}

		/// <summary>
		/// Declines a received request or takes back a sent one; the list forgets it at once.
		/// </summary>
		public void RemoveFriendrequest(FriendRequestData requestData, string fromTo)
		{
			receivedRequestsList.Remove(requestData);
			sentRequestsList.Remove(requestData);
			HttpClientManager.getInstance().RemoveFriendRequest(requestData.Id, fromTo, new HttpClientManager.RequestObject());
		}
	}
}
