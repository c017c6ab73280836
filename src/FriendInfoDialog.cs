using UnityEngine;
using data;
using manager;

/// <summary>
/// Sub-dialog that shows a fixed info text.
/// </summary>
public class FriendInfoDialog : Dialog {

	public UILabel infoText;

	// Use this for initialization
	void Start () {
		
	}

	public void Show() {
		base.Show();
	}
	
	//call on opne dialog
	public void Init() {
		infoText.text = StringsConstants.friend_info_text;
	}

	public override void InitDialogMode() {
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}

	// Update is called once per frame
	void Update () {
	}
}
