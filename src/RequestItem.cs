/*
 * One row in the friend-requests list. InitRequestItem fills name and level and wires the remove
 * button. It starts the avatar load, then shows the accept view for incoming requests or the
 * waiting view for outgoing ones. Accepting goes through FriendsManager with RemoveAndRefresh as
 * its callback. Removing notifies FriendsManager and drops the row at once. The avatar arrives
 * asynchronously and is drawn through a masked material.
 */
using UnityEngine;

public class RequestItem : MonoBehaviour {
	private data.FriendRequestData friendRequestData;
	public UILabel userName;
	public UILabel levelVal;
	public UITexture friendPic;
	public GameObject acceptContainer;
	public GameObject waitingContainer;
	public UILabel hasSentYouRequestLbl;
	public UILabel youHaveSentFriendRequestLbl;
	public UILabel waitingForResponseLbl;
	public UILabel acceptLbl;
	public UIButton acceptBtn;
	public UIButton removeRequestBtn;
	private int index;
    public string itemState;

	void Start()
	{

	}

	public void InitRequestItem(data.FriendRequestData requestData, int index)
	{
		this.index = index;
		this.friendRequestData = requestData;
		userName.text = friendRequestData.Name;
		levelVal.text = friendRequestData.Level.ToString();
        removeRequestBtn.gameObject.SetActive(true);
        // Clearing before adding keeps a reused row from stacking remove handlers.
        removeRequestBtn.onClick.Clear();
        EventDelegate.Add(removeRequestBtn.onClick, RemoveRequest);
        LoadAvatar();
        // A FromTo value other than FROM or TO changes neither container and leaves itemState as
        // it was.
        if(friendRequestData.FromTo.Equals(data.FriendRequestData.REQUEST_STATE_FROM))
		{
			initAcceptView();
            itemState = data.FriendRequestData.REQUEST_STATE_FROM;
        }
		else if(friendRequestData.FromTo.Equals(data.FriendRequestData.REQUEST_STATE_TO))
		{
			initWaitingView();
            itemState = data.FriendRequestData.REQUEST_STATE_TO;
        }
	}

    private void initAcceptView()
	{
		acceptContainer.SetActive(true);
        waitingContainer.SetActive(false);
        hasSentYouRequestLbl.text = StringsConstants.has_sent_you_friend_request;
		acceptLbl.text = StringsConstants.accept;
		// Cleared for the same reason as the remove button, since rows can be initialised again.
		acceptBtn.onClick.Clear();
		EventDelegate.Add(acceptBtn.onClick, AcceptRequest);
    }
	private void initWaitingView()
	{
		waitingContainer.SetActive(true);
        acceptContainer.SetActive(false);
		youHaveSentFriendRequestLbl.text = StringsConstants.you_have_sent_friend_request;
		waitingForResponseLbl.text = StringsConstants.waiting_for_responce;
	}

    // Update is called once per frame
    void Update()
    {      
    }

    private void AcceptRequest()
    {
		// The check refuses with a toast when Count - 1 reaches friendsLimit. With a limit of 50,
		// accepting still works at 50 friends and is refused from 51.
		if((DataManager.GetInstanse().userData.friendsDataList.Count - 1) >= DataManager.GetInstanse().userData.configData.friendsLimit)
		{
			util.Util.ShowToastMassage(StringsConstants.friends_limit, Color.white, util.UtilConstants.TOAST_TIME);
			return;
		}
		// The row disappears only when FriendsManager invokes the callback.
		manager.FriendsManager.GetInstance().AcceptFriendrequest(friendRequestData, RemoveAndRefresh);
	}

    private void RemoveRequest()
    {
        // itemState tells the manager whether the request was incoming or outgoing.
        manager.FriendsManager.GetInstance().RemoveFriendrequest(friendRequestData, itemState);
		RemoveAndRefresh();
    }

	private void RemoveAndRefresh()
	{
		GameScene.instance.friendsDialogScript.requestPanelScript.RemoveRequestItemByIndex(gameObject);
	}

	private void LoadAvatar()
	{
		string avatarUrl = friendRequestData.Avatar;
		string Url = util.Util.getLoadUrlByType("avatar", avatarUrl);
		string Path = util.Util.getLoadPathByType("avatar");
		manager.AssetManager.GetInstance().LoadImage(Url, Path, ImgDownloadComplete);
	}

	private void ImgDownloadComplete(string path)
	{
        // The download may finish after the row is destroyed; Unity's null check on this catches
        // it.
        if (this == null)
        {
            return;
        }
        if (friendPic == null)
		{
            friendPic = GetComponent <UITexture>();
			if (friendPic == null)
			{
				return;
			}
		}
        // A new material is built per callback, with the avatar as _MainTex and the avatarMask
        // resource as _Mask, so the picture is clipped to the mask shape.
        Material material = new Material(Shader.Find("Unlit/Transparent Masked"));
        material.SetTexture("_MainTex", loader.DataLoader.getInstance().textures[path]);
        material.SetTexture("_Mask", Resources.Load("avatarMask") as Texture);
        friendPic.material = material;
    }


}
