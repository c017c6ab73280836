/*
 * Runs the settings popup: music, sound and notification toggles, Facebook and Google sign-in
 * buttons, tutorial and help links, a support button and an optional language picker with a flag
 * image. Start sets up labels, the sign-in buttons and the support button. Show binds the toggle
 * and navigation handlers, reads the toggle states from PreferenceManager and requests the current
 * language's flag. Update sends that flag request, and ImgDownloadComplete applies a result only
 * when its file name matches the requested icon. Each change to the active social buttons is
 * followed by a grid reposition.
 */
using System.Collections.Generic;
using UnityEngine;
using loader;
using manager;
using util;

public class SettingsDialog : Dialog
{
    public UIGrid socialButtonsGrid;
    public UIToggle musicToggle;
    public UIToggle soundToggle;
    public UIButton tutorialBtn;
    public UIButton helpBtn;
    public UIButton closeBtn, languageBtn;
    public UILabel musicLabel, soundLabel, qualityLabel, title, okLabel, helpLabel, tutorialLabel;
    public UIToggle notificationToggle;
    public UIToggle qualityToggle;
    public UILabel notificationLbl;
    public UIButton qualityBtn;
    public GameObject FBButton;
    public GameObject gplusSignInBtn;
    public GameObject gplusSignOutBtn;
    public UILabel facebookBtnLabel;
    public UILabel facebookSignOutBtnLabel;
    public UILabel googleBtnLabel;
    public UILabel googleBtnSignOutLabel;
    public UILabel loginTxt;
    public UILabel languageTxt;
    public Color redColor;
    public Color greenColor;
    public UITexture flagImage;
    /// <summary>
    /// Sprite name assigned to every state of a disabled button.
    /// </summary>
    public static readonly string disabled_btn_str = "btn_disabled";

    public UILabel notificationText;

    public UILabel musicText;
    public UILabel soundText;

    public UIButton supportBtn;
    public UILabel supportLbl;

    /// <summary>
    /// Set by InitImageLoad and consumed by Update, which sends one LoadImage call per request and
    /// then clears the flag.
    /// </summary>
    private bool downloadImage;
    private string downloadImageUrl;

    // Use this for initialization
    void Start()
    {
        gameScene = GameScene.instance;

        // With the Amazon config the Google sign-in button is removed and the grid is
        // repositioned.
        if (UtilConstants.CONFIG_VERSION.Equals(UtilConstants.AMAZON_CONFIG_VERSION))
        {
            gplusSignInBtn.SetActive (false);
			RepositionSocialButtonsGrid ();
        }

        // The login hint shows only when Facebook is logged out and the Google Plus connect dialog
        // has not been viewed.
        if(!Facebook.Unity.FB.IsLoggedIn && !PreferenceManager.getInstance().IsGooglePlusConnectDialogViewed()){
			loginTxt.gameObject.SetActive (true);
			loginTxt.text = StringsConstants.login_progress;
		} else {
			loginTxt.gameObject.SetActive (false);
		}

		facebookSignOutBtnLabel.text = StringsConstants.sign_out;
        facebookBtnLabel.text = StringsConstants.facebook_sign_in;
        googleBtnLabel.text = StringsConstants.google_sign_in;
        googleBtnSignOutLabel.text = StringsConstants.google_sign_out;

        notificationText.text = StringsConstants.notifications_text;
        musicText.text = StringsConstants.music_text;
        soundText.text = StringsConstants.sound_text;

        // The Facebook button is visible only while logged out, and both branches reposition the
        // grid.
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
			FBButton.SetActive (true);
			RepositionSocialButtonsGrid ();
        }
        else
        {
			FBButton.SetActive (false);
			RepositionSocialButtonsGrid ();
        }

        // With language options on, earlier click handlers are cleared before OpenLanguagesDialog
        // is added. Otherwise the label and the button are hidden.
        if (DataManager.GetInstanse().userData.configData.showLanguageOptions)
        {
            languageTxt.text = StringsConstants.language;
            languageBtn.onClick.Clear();
            EventDelegate.Add(languageBtn.onClick, OpenLanguagesDialog);
        }
        else
        {
            languageTxt.gameObject.SetActive(false);
            languageBtn.gameObject.SetActive(false);
        }

        supportLbl.text = StringsConstants.support_str;

        // canSendMail is checked again at click time, and only when it is true does the click hide
        // this dialog and open support.
        EventDelegate.Add(supportBtn.onClick, () =>
            {
                if (DataManager.GetInstanse().userData.canSendMail)
                {
                    Hide();
                    DialogManager.GetInstance().ShowSupportDialog(0);
                }
            });
        if (!DataManager.GetInstanse().userData.canSendMail)
        {
            DisableSupportBtn();
        }
    }

    /// <summary>
    /// Points all four sprite states at the disabled sprite and turns the button off.
    /// </summary>
    public void DisableSupportBtn()
    {
        supportBtn.normalSprite = disabled_btn_str;
        supportBtn.hoverSprite = disabled_btn_str;
        supportBtn.pressedSprite = disabled_btn_str;
        supportBtn.disabledSprite = disabled_btn_str;
        supportBtn.isEnabled = false;
    }
    
	public void OpenLanguagesDialog()
    {
        DialogManager.GetInstance().ShowLanguageSelectDialog();
    }

    public void RepositionSocialButtonsGrid()
    {
        socialButtonsGrid.Reposition();
    }

    /// <summary>
    /// Shows Google sign-in; while Facebook is logged out, the hint shows the login prompt in
    /// redColor.
    /// </summary>
    public void ChangeToSignInBtn()
    {
        gplusSignOutBtn.SetActive(false);
        gplusSignInBtn.SetActive(true);
        RepositionSocialButtonsGrid();
        
        if (!Facebook.Unity.FB.IsLoggedIn) {
            loginTxt.gameObject.SetActive (true);
            loginTxt.text = StringsConstants.login_progress;
            loginTxt.color = redColor;
        }
    }

    /// <summary>
    /// Shows Google sign-out; while Facebook is logged out, the hint shows the game-saved text in
    /// greenColor.
    /// </summary>
    public void ChangeToSignOutBtn()
    {
        gplusSignInBtn.SetActive(false);
        gplusSignOutBtn.SetActive(true);
        RepositionSocialButtonsGrid();

        if (!Facebook.Unity.FB.IsLoggedIn) {
			loginTxt.gameObject.SetActive (true);
			loginTxt.text = StringsConstants.game_saved;
			loginTxt.color = greenColor;
        }
    }

    /// <summary>
    /// The button is hidden as soon as FacebookLogin returns; the login outcome is not checked
    /// here.
    /// </summary>
    public void FBLogIn()
    {
    	FacebookManager.GetInstance().FacebookLogin();
		FBButton.SetActive(false);
		RepositionSocialButtonsGrid();
    }

    public void FBLogOut()
    {
    	FacebookManager.GetInstance().LogOut();
		FBButton.SetActive(true);
		RepositionSocialButtonsGrid();
    }

    public void GPlusSignIn()
    {
        gameScene.GoogleAuthenticate();
    }

    public void GPlusSignOut()
    {
        gameScene.GooglePlusSignOut();
    }

    override public void Show()
    {
        // Refreshes gameScene, binds the handlers, updates the labels, then looks up the current
        // language.
        base.Show();
        gameScene = GameScene.instance;

        EventDelegate.Add(tutorialBtn.onClick, () =>
        {
            ShowTutorialDialog();
        });
        EventDelegate.Add(helpBtn.onClick, () =>
        {
            ShowHelpDialog();
        });
        EventDelegate.Add(musicToggle.GetComponent<UIButton>().onClick, () =>
        {
            ToggleMusic();
        });
        EventDelegate.Add(soundToggle.GetComponent<UIButton>().onClick, () =>
        {
            ToggleSound();
        });
        EventDelegate.Add(notificationToggle.GetComponent<UIButton>().onClick, () =>
        {
            ToggleNotification();
        });
        EventDelegate.Add(closeBtn.onClick, () =>
        {
            Hide();
        });

        SetMusicToggleText();
        SetSoundToggleText();
		SetNotificationToggleText();

        title.text = StringsConstants.settings;
        tutorialLabel.text = StringsConstants.tutorial;
        helpLabel.text = StringsConstants.help;
        okLabel.text = StringsConstants.ok;

        // Scans the supported languages for the one LocalizationManager reports as current. The
        // first match starts its flag load and ends the loop, and with no match the previous flag
        // image stays.
        if (DataManager.GetInstanse().userData.configData.showLanguageOptions)
        {
            // load cur lang
            foreach (System.Collections.Generic.KeyValuePair<string, SupportedLanguageData> keyValue in DataManager.GetInstanse().userData.configData.supportedLanguages)
            {
                if (LocalizationManager.instance.GetUserCurrentLanguage().Equals(DataManager.GetInstanse().userData.configData.supportedLanguages[keyValue.Key].language))
                {
                    downloadImage = true;
                    InitImageLoad(DataManager.GetInstanse().userData.configData.supportedLanguages[keyValue.Key]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stores the icon path and clears the flag texture until the new one arrives; Update then
    /// sends the request.
    /// </summary>
    public void InitImageLoad(SupportedLanguageData supportedLanguageData)
    {
        downloadImage = true;
        downloadImageUrl = supportedLanguageData.icon;
        if (flagImage != null)
        {
            flagImage.mainTexture = null;
        }
    }

    /// <summary>
    /// Compares the text from the last "/" onward in both strings. A request for "icons/de.png" and
    /// a loaded "cache/de.png" both give "/de.png", so the texture is applied. A result for another
    /// icon, or any null input, is ignored.
    /// </summary>
    public void ImgDownloadComplete(string path)
    {
        string downloaded_path_name = null;
        string real_path_name = null;
        if (downloadImageUrl != null && path != null)
        {
            downloaded_path_name = downloadImageUrl.Substring(downloadImageUrl.LastIndexOf("/"));
            real_path_name = path.Substring(path.LastIndexOf("/"));
        }
        if (downloaded_path_name == null || real_path_name == null || !downloaded_path_name.Equals(real_path_name))
        {
            return;
        }
        if (flagImage != null)
        {
            flagImage.mainTexture = DataLoader.getInstance().textures[path];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (downloadImage)
        {
			// The URL is STATIC_HOST_URL plus the stored icon path, saved under LANGUAGES_PATH.
			AssetManager.GetInstance().LoadImage(UtilConstants.STATIC_HOST_URL + downloadImageUrl, UtilConstants.LANGUAGES_PATH, ImgDownloadComplete);
            downloadImage = false;
        }
    }

    /// <summary>
    /// Hides settings before showing the tutorial dialog as non-stationary.
    /// </summary>
    public void ShowTutorialDialog()
    {
        Hide();
        gameScene.tutorialDialogScript.Show(false);
    }

    public void ShowHelpDialog()
    {
        Hide();
        DialogManager.GetInstance().ShowHelpDialog();
    }

    public void ToggleMusic()
    {
        // PreferenceManager flips music using the scene's music source and the current dialog
        // music, and the label is then read back from preferences.
        PreferenceManager.getInstance().ToggleMusic(gameScene.musicSource, SoundManager.getInstance().currentDialogMusic);
        SetMusicToggleText();
    }

    public void ToggleSound() {
		PreferenceManager.getInstance().ToggleSound();
		SetSoundToggleText();
    }

    /// <summary>
    /// Flips the stored notification setting and redraws its label.
    /// </summary>
    public void ToggleNotification() {
        if (PreferenceManager.getInstance().IsNotificationsEnabled())
        {
			PreferenceManager.getInstance().SetNotificationsEnabled(false);	
        }
		else {
			PreferenceManager.getInstance().SetNotificationsEnabled(true);	
		}
		SetNotificationToggleText();
    }

    public void SetMusicToggleText()
    {
		// The toggle value is the inverse of the setting. Music 0 shows the off text with the
		// toggle value true, and any other value shows the on text with false.
		if (PreferenceManager.getInstance().GetMusic() == 0)
		{
            musicLabel.text = StringsConstants.off_text;
			musicToggle.value = true;
		} else {
            musicLabel.text = StringsConstants.on_text;
			musicToggle.value = false;
		}
    }

    public void SetSoundToggleText()
    {
		// Same mapping as music: sound 0 gives the off text and a toggle value of true.
		if (PreferenceManager.getInstance().GetSound() == 0)
		{
            soundLabel.text = StringsConstants.off_text;
			soundToggle.value = true;
		} else {
            soundLabel.text = StringsConstants.on_text;
			soundToggle.value = false;
		}
    }

    public void SetNotificationToggleText()
    {
        // Disabled notifications give the off text and a toggle value of true, and enabled ones
        // give the on text and false.
        if (!PreferenceManager.getInstance().IsNotificationsEnabled())
        {
			notificationLbl.text = StringsConstants.off_text;
			notificationToggle.value = true;
		} else {
			notificationLbl.text = StringsConstants.on_text;
			notificationToggle.value = false;
		}
    }

    public override void InitDialogMode()
    {
        // Adds MODE_TYPE_FORCE_SHOW to this dialog's dialogModes.
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }
}
