/*
 * Shows a photo texture with an OK button that hides the dialog; callers set the label text and
 * the texture.
 */
using UnityEngine;

public class ScreenShotDialog : Dialog {
	public UILabel okLabel;
	public UIButton okButton;
	public UISprite background;
	public UITexture photo;

	void Start () {
		gameScene = GameScene.instance;

		EventDelegate.Add(okButton.onClick, new EventDelegate.Callback(Hide));
	}

	public void setOkLabelText(string text){
		okLabel.text = text;
	}

	public void setSprite(Texture2D texture){
		photo.mainTexture = texture;
	}
}
