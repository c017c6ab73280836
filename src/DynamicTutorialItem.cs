using loader;
using manager;
using UnityEngine;

/// <summary>
/// One card of the dynamic tutorial: its picture and text, and the buttons that page the tutorial
/// dialog or close it.
/// </summary>
public class DynamicTutorialItem : MonoBehaviour
{
	public UITexture texture;
	public UILabel text;
	public UIButton leftBtn;
	public UIButton rightBtn;
	public UIButton skipBtn;
	public UIButton finishBtn;

	/// <summary>
	/// The picture at url is fetched into localFolder (kept there for the next time). Finish starts
	/// hidden; the dialog shows it on the last card.
	/// </summary>
	public void InitTutorialItem(string cardText, string localFolder, string url, int index)
	{
		text.text = cardText;
		finishBtn.gameObject.SetActive(false);
		TutorialDialogDynamic dialog = GameScene.instance.tutorialDialogDynamic;
		leftBtn.onClick.Clear();
		EventDelegate.Add(leftBtn.onClick, dialog.MoveLeft);
		rightBtn.onClick.Clear();
		EventDelegate.Add(rightBtn.onClick, dialog.MoveRight);
		skipBtn.onClick.Clear();
		EventDelegate.Add(skipBtn.onClick, dialog.CloseDialog);
		finishBtn.onClick.Clear();
		EventDelegate.Add(finishBtn.onClick, dialog.CloseDialog);
		AssetManager.GetInstance().Download(url, localFolder, false, ImgDownloadComplete);
	}

	private void ImgDownloadComplete(string path)
	{
		// The card may be gone by the time its picture arrives.
		if (this == null)
		{
			return;
		}
		texture.mainTexture = DataLoader.getInstance().textures[path];
	}
}
