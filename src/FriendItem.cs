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

	private FriendData friendData;

	public void InitFriendItem(FriendData data, int index)
	{
		friendData = data;
		userName.text = friendData.FirstName;
		levelVal.text = friendData.Level.ToString();
		string url = util.Util.getLoadUrlByType("avatar", friendData.ThumbUrl);
		manager.AssetManager.GetInstance().LoadImage(url, util.Util.getLoadPathByType("avatar"), ImgDownloadComplete);
	}

	public void ShowFriendView()
	{
		friendContainer.SetActive(true);
		requestContainer.SetActive(false);
	}

	public void ShowRequestsView()
	{
		requestContainer.SetActive(true);
		friendContainer.SetActive(false);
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
