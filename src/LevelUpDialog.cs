/*
 * Level-up dialog, queued last and opened with the level-up sound. In tutorial mode Show does not
 * open it and instead unblocks the next queued dialog. If another dialog in InputController's list
 * is open, Show subscribes to that dialog's onHide and retries once it closes. Hiding at the
 * rate-dialog level opens the rate dialog immediately.
 */
using manager;
using UnityEngine;

public class LevelUpDialog : Dialog {

	public UILabel title;
	public UILabel description;
	public UILabel level;
	public UILabel okLabel;
	public UIButton okButton;
	private Dialog openDialog;
    public UILabel levelUpText;
    public UILabel levelUpDesc;

    /// <summary>
    /// The setter ignores its value, so the sound is always the level-up sound.
    /// </summary>
    public override string openDialogSoundName
    {
        get
        {
            return SoundManager.LEVEL_UP_SOUND;
        }
        set
        {
        }
    }
	void Start ()
	{
		gameScene = GameScene.instance;
	}

	public override void InitDialogMode ()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public void setTitle ( string text)
	{
		title.text = text;
	}

	public void setDescription (string text)
	{
		description.text = text;
	}

	public void setLevel (string nextLevel)
	{
		// nextLevel is already a string, so the text is used as given.
		level.text = nextLevel.ToString();
	}

	public void setOkLabelText(string text)
	{
		okLabel.text = text;
	}	

	public override void Hide ()
	{
		base.Hide();
		if(DataManager.GetInstanse().userData.level == RateDialog.SHOW_RATE_DIALOG_LEVEL)
		{
			DialogManager.GetInstance().ShowRateDialogImmediate();
		}
	}

	public override void Show ()
	{
		if(InputController.instance.isTutorialMode)
		{
			if (GameScene.instance != null)
			{
				manager.DialogQueueManager.instance.unblockNextDialog(this);
			}			
			return;
		}
		
		// Only the first open dialog in list order is waited on.
		for (int i = 0; i < InputController.GetInstance().dialogList.Length; i++) 
		{
			Dialog tempDialog = InputController.GetInstance().dialogList[i];
			if(tempDialog.IsOpen)
			{
				openDialog = tempDialog;
				break;
			}
		}
		
		if(openDialog != null)
		{
			openDialog.onHide += OnDialogHide;
		}
		else
		{
			base.Show();
		}

		// The labels are filled on every call, even when opening is deferred.
		levelUpText.text = StringsConstants.levelup_title;
		levelUpDesc.text = StringsConstants.levelup_desc;
		
	}

	private void OnDialogHide()
	{
		if(openDialog != null)
		{
			// Unsubscribing before retrying keeps this handler from firing again. The retry scans
			// the list anew, so it may wait on the next open dialog.
			openDialog.onHide -= OnDialogHide;
		}
		openDialog = null;
		Show();
	}
}
