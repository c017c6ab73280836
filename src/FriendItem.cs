using data;
using UnityEngine;

/// <summary>
/// One user in the friend search list: name, level and picture, marked as a friend or not.
/// </summary>
public class FriendItem : MonoBehaviour
{
	public UILabel userName;
	public UILabel levelVal;
	public UITexture friendPic;
	public GameObject friendContainer;
	public GameObject requestContainer;
	/// <summary>
	/// A friend's buttons: visit his rooms, send him a gift.
	/// </summary>
	public UIButton visitBtn;
	public UIButton giftBtn;

	private FriendData friendData;

	public void InitFriendItem(FriendData data, int index)
	{
		friendData = data;
		userName.text = friendData.FirstName;
		levelVal.text = friendData.Level.ToString();
		string url = util.Util.getLoadUrlByType("avatar", friendData.ThumbUrl);
		manager.AssetManager.GetInstance().LoadImage(url, util.Util.getLoadPathByType("avatar"), ImgDownloadComplete);
		visitBtn.onClick.Clear();
		EventDelegate.Add(visitBtn.onClick, () => GameScene.instance.VisitFriend(DataManager.GetInstanse().userData.getFriendById(friendData.Id)));
		giftBtn.onClick.Clear();
		EventDelegate.Add(giftBtn.onClick, () => manager.GiftGameObject.instance.SendGiftToFriend(int.Parse(friendData.Id)));
	}

	public void ShowFriendView()
	{
		friendContainer.SetActive(true);
		requestContainer.SetActive(false);
		visitBtn.gameObject.SetActive(true);
		giftBtn.gameObject.SetActive(true);
	}

	public void ShowRequestsView()
	{
		requestContainer.SetActive(true);
		friendContainer.SetActive(false);
		visitBtn.gameObject.SetActive(false);
		giftBtn.gameObject.SetActive(false);
	}

	private void ImgDownloadComplete(string path)
	{
		// The search list may have been cleared before the picture arrived.
		if (this == null)
		{
			return;
		}
		friendPic.mainTexture = loader.DataLoader.getInstance().textures[path];
	}
}
