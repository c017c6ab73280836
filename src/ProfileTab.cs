/*
 * Drives the profile panel. Start caches the shared scene and user data, wires every button
 * callback, fills the localized labels and shows or hides the Facebook, invite and Google buttons
 * from login and config state. Each social link switches between a reward container, which shows
 * the configured reward count, and a go container, chosen by an int flag in userData. The first
 * visit through a link grants the reward, reports it to the server and sets the flag.
 * UpdateProfile refreshes the name, level and avatar, and the Google sign-in and sign-out methods
 * swap buttons and status text.
 */
using data;
using Facebook.Unity;
using manager;
using UnityEngine;
using util;

public class ProfileTab : MonoBehaviour {
    /// <summary>
    /// Set in Start and again in UpdateProfile; GPlusSignIn and GPlusSignOut call through it, so
    /// one of those must have run first.
    /// </summary>
    private GameScene gameScene;
    public UIGrid socialButtonsGrid;
    public UITexture picture;
    public UILabel userName;
    public UILabel level;
    public Camera uiCamera;
    public GameObject FBButton;
    public GameObject gplusSignInBtn;
    public GameObject gplusSignOutBtn;
    public UIButton renameBtn;
    public UIButton inviteBtn;
    public UILabel loginTxt;
    public UILabel facebookBtnLabel;
    public UILabel googleBtnLabel;
    public UILabel googleSignOutBtnLabel;
    public UILabel inviteLabel;
    public Color redColor;
    public Color greenColor;
    public UILabel editLabel;

    public UISlider expProgressBar;
    public UILabel expSliderLabel;

    public UILabel fbLinkLabel;
    public UILabel instagramLinkLabel;
    public UILabel twitterLinkLabel;

    public UILabel fbGoLabel;
    public UILabel instagramGoLabel;
    public UILabel twitterGoLabel;

    public UILabel fbGetLabel;
    public UILabel instagramGetLabel;
    public UILabel twitterGetLabel;

    public UILabel fbPriceLabel;
    public UILabel instagramPriceLabel;
    public UILabel twitterPriceLabel;

    /// <summary>
    /// These strings are the keys looked up in configData.socialMediaRewards and the names sent to
    /// MarkUserLiked, so they must match the config's keys.
    /// </summary>
    public static readonly string SOCIAL_MEDIA_FB = "fb_liked";
    public static readonly string SOCIAL_MEDIA_TWITTER = "twitter";
    public static readonly string SOCIAL_MEDIA_INSTAGRAM = "instagram";

    public UIButton fbLinkButton;
    public UIButton instagramLinkButton;
    public UIButton twitterLinkButton;

    public GameObject fbRewardContainer;
    public GameObject instagramRewardContainer;
    public GameObject twitterRewardContainer;

    public GameObject fbGoContainer;
    public GameObject instagramGoContainer;
    public GameObject twitterGoContainer;

    public UIButton supportBtn;
    public UILabel supportLbl;

    /// <summary>
    /// Cached in Start, so InitSocialMediaButtonsState and the Visit methods depend on Start having
    /// run. The fbLiked, twitter and instagram flags treat 1 as already visited and any other value
    /// as not yet rewarded.
    /// </summary>
    private UserData userData;

    /// <summary>
    /// Sprite name that DisableSupportBtn puts on all four support button states.
    /// </summary>
    public static readonly string disabled_btn_str = "btn_disabled";

    void Start() {
        gameScene = GameScene.instance;
        userData = DataManager.GetInstanse().userData;

        EventDelegate.Add(renameBtn.onClick,
                          new EventDelegate.Callback(gameScene.renameUserScript.Show));

        EventDelegate.Add(picture.GetComponent<UIButton>().onClick,
                          new EventDelegate.Callback(ShowAvatarsDialog));

        EventDelegate.Add(fbLinkButton.onClick, new EventDelegate.Callback(VisitFacebook));
        EventDelegate.Add(instagramLinkButton.onClick, new EventDelegate.Callback(VisitInstagram));
        EventDelegate.Add(twitterLinkButton.onClick, new EventDelegate.Callback(VisitTwitter));

        // Exactly one of the Facebook sign-in button and the invite button is active, and the grid
        // is repositioned so the layout follows the changed set of active children.
        if(!FB.IsLoggedIn) {
            FBButton.SetActive (true);
            inviteBtn.gameObject.SetActive(false);
            RepositionSocialButtonsGrid();
        } else {
            FBButton.SetActive (false);
            inviteBtn.gameObject.SetActive(true);
            RepositionSocialButtonsGrid();
        }

        EventDelegate.Add(inviteBtn.onClick, Invite);

        // On the Amazon config the Google sign-in button is hidden, and the grid is laid out
        // again.
        if(UtilConstants.CONFIG_VERSION.Equals(UtilConstants.AMAZON_CONFIG_VERSION)) {
            gplusSignInBtn.SetActive(false);
            RepositionSocialButtonsGrid();
        }

        // The login hint appears only while Facebook is logged out and the Google connect dialog
        // has not been viewed yet.
        if(!FB.IsLoggedIn && !PreferenceManager.getInstance().IsGooglePlusConnectDialogViewed()) {
            loginTxt.gameObject.SetActive(true);
            loginTxt.text = StringsConstants.login_progress;
        } else {
            loginTxt.gameObject.SetActive(false);
        }

        facebookBtnLabel.text = StringsConstants.facebook_sign_in;
        googleBtnLabel.text = StringsConstants.google_sign_in;
        googleSignOutBtnLabel.text = StringsConstants.google_sign_out;
        inviteLabel.text = StringsConstants.invite_friends;
        editLabel.text = StringsConstants.edit;

        fbLinkLabel.text = StringsConstants.join_facebook;
        instagramLinkLabel.text = StringsConstants.follow_instagram;
        twitterLinkLabel.text = StringsConstants.follow_twitter;

        fbGoLabel.text = StringsConstants.go;
        instagramGoLabel.text = StringsConstants.go;
        twitterGoLabel.text = StringsConstants.go;

        fbGetLabel.text = StringsConstants.get_text;
        instagramGetLabel.text = StringsConstants.get_text;
        twitterGetLabel.text = StringsConstants.get_text;

        // Must come after userData is cached above, because it reads the social flags and the
        // configured reward counts.
        InitSocialMediaButtonsState();

        supportLbl.text = StringsConstants.support_str;
        // canSendMail is checked again at click time, so the handler does nothing when the flag is
        // false.
        EventDelegate.Add(supportBtn.onClick, () => {
            if (DataManager.GetInstanse().userData.canSendMail) {
                DialogManager.GetInstance().HideFriendsDialog();
                DialogManager.GetInstance().ShowSupportDialog(0);
            }
        });

        // Nothing in this class turns the button back on once it is disabled.
        if (!DataManager.GetInstanse().userData.canSendMail) {
            DisableSupportBtn();
        }
    }

    /// <summary>
    /// Every sprite state gets the disabled sprite, so the button looks disabled in any state, and
    /// isEnabled = false stops clicks.
    /// </summary>
    public void DisableSupportBtn() {
        supportBtn.normalSprite = disabled_btn_str;
        supportBtn.hoverSprite = disabled_btn_str;
        supportBtn.pressedSprite = disabled_btn_str;
        supportBtn.disabledSprite = disabled_btn_str;
        supportBtn.isEnabled = false;
    }

    /// <summary>
    /// For each network, a flag of 1 shows the go container and any other value shows the reward
    /// container with its count. It runs after every visit, so a newly set flag shows up at once.
    /// </summary>
    public void InitSocialMediaButtonsState() {
        if(userData.fbLiked == 1) {
            HideFbRewardContainer();
        } else {
            ShowFbRewardContainer();
        }

        if(userData.twitter == 1) {
            HideTwitterRewrdContainer();
        } else {
            ShowTwitterRewrdContainer();
        }

        if(userData.instagram == 1) {
            HideInstagramRewardContainer();
        } else {
            ShowInstagramRewardContainer();
        }
    }

    /// <summary>
    /// On the first visit (fbLiked is not 1), the reward is granted, the page opens and fbLiked is
    /// set to 1 in memory, so later clicks only open the page. For example, with fbLiked 0 one
    /// click rewards the player, sets the flag to 1 and flips the panel to the go container.
    /// Twitter and Instagram follow the same pattern.
    /// </summary>
    public void VisitFacebook() {
        if(userData.fbLiked == 1) {
            Application.OpenURL(UtilConstants.FACEBOOK_PAGE_URL);
        } else {
            GiveRewardForSocialMedia(SOCIAL_MEDIA_FB);
            Application.OpenURL(UtilConstants.FACEBOOK_PAGE_URL);
            userData.fbLiked = 1;
        }

        InitSocialMediaButtonsState();
    }

    public void VisitTwitter() {
        if(userData.twitter == 1) {
            Application.OpenURL(UtilConstants.TWITTER_PAGE_URL);
        } else {
            GiveRewardForSocialMedia(SOCIAL_MEDIA_TWITTER);
            Application.OpenURL(UtilConstants.TWITTER_PAGE_URL);
            userData.twitter = 1;
        }

        InitSocialMediaButtonsState();
    }

    public void VisitInstagram() {
        if(userData.instagram == 1) {
            Application.OpenURL(UtilConstants.INSTAGRAM_PAGE_URL);
        } else {
            GiveRewardForSocialMedia(SOCIAL_MEDIA_INSTAGRAM);
            Application.OpenURL(UtilConstants.INSTAGRAM_PAGE_URL);
            userData.instagram = 1;
        }

        InitSocialMediaButtonsState();
    }

    /// <summary>
    /// The reward grant is queued through RunOnMainThread, where it looks up this key's reward in
    /// the config and passes it as a one-item list to AddAllRewardsAndSync. The server is told
    /// through MarkUserLiked with a new request object.
    /// </summary>
    private void GiveRewardForSocialMedia(string socialMediaName) {
        var requestObject = new HttpClientManager.RequestObject();

        GameScene.instance.RunOnMainThread(delegate() {
            var socialMediaRewardData = DataManager.GetInstanse().userData.configData.socialMediaRewards[socialMediaName];
            var rewardDataList = new System.Collections.Generic.List<RewardData>();
            rewardDataList.Add(socialMediaRewardData);
            RewardManager.GetInstance().AddAllRewardsAndSync(rewardDataList);
        });

        HttpClientManager.getInstance().MarkUserLiked(socialMediaName, requestObject);
    }

    /// <summary>
    /// Returns the count of the configured reward for the key; the Show*RewardContainer methods put
    /// it on their price labels.
    /// </summary>
    public int GetRewardCountBySocialCategory(string socialMediaName) {
        int count = 0;
        var socialMediaObj = DataManager.GetInstanse().userData.configData.socialMediaRewards[socialMediaName];
        count = socialMediaObj.valueObject.count;
        return count;
    }

    public void RepositionSocialButtonsGrid() {
        socialButtonsGrid.Reposition();
    }

    /// <summary>
    /// The price is read from the config again each time the container is shown.
    /// </summary>
    public void ShowFbRewardContainer() {
        fbPriceLabel.text = GetRewardCountBySocialCategory(SOCIAL_MEDIA_FB).ToString();
        fbRewardContainer.SetActive(true);
        fbGoContainer.SetActive(false);
    }

    public void HideFbRewardContainer() {
        fbRewardContainer.SetActive(false);
        fbGoContainer.SetActive(true);
    }

    public void ShowInstagramRewardContainer() {
        instagramPriceLabel.text = GetRewardCountBySocialCategory(SOCIAL_MEDIA_INSTAGRAM).ToString();
        instagramRewardContainer.SetActive(true);
        instagramGoContainer.gameObject.SetActive(false);
    }

    public void HideInstagramRewardContainer() {
        instagramRewardContainer.SetActive(false);
        instagramGoContainer.SetActive(true);
    }

    public void ShowTwitterRewrdContainer() {
        twitterPriceLabel.text = GetRewardCountBySocialCategory(SOCIAL_MEDIA_TWITTER).ToString();
        twitterRewardContainer.SetActive(true);
        twitterGoContainer	.SetActive(false);
    }

    public void HideTwitterRewrdContainer() {
        twitterRewardContainer.SetActive(false);
        twitterGoContainer.SetActive(true);
    }

    void ShowAvatarsDialog() {
        DialogManager.GetInstance().ShowSelectAvatarDialog();
    }

    /// <summary>
    /// Builds the display name as first name, one space, then last name, reading both from
    /// DataManager on every call.
    /// </summary>
    public void UpdateProfile() {
        userName.text = DataManager.GetInstanse().userData.firstName
                        + " " +
                        DataManager.GetInstanse().userData.lastName;

        level.text = DataManager.GetInstanse().userData.level.ToString();

        // Refreshed here so the Google sign-in methods use the current scene instance.
        gameScene = GameScene.instance;
        EnableTouches();

        UpdateAndSetUserAvatar();
    }

    /// <summary>
    /// Hides the Facebook button as soon as login starts, without waiting for the result; the
    /// invite button is not shown here.
    /// </summary>
    public void FBLogIn() {
        FacebookManager.GetInstance().FacebookLogin();
        FBButton.SetActive(false);
        RepositionSocialButtonsGrid();
    }

    public void Invite() {
        FacebookManager.GetInstance().FacebookInvaite();
    }

    public void GPlusSignIn() {
        gameScene.GoogleAuthenticate();
    }

    public void GPlusSignOut() {
        gameScene.GooglePlusSignOut();
    }

    /// <summary>
    /// Uses the Facebook picture only when avatar is "fb" and userPicUrl is not empty. Otherwise it
    /// loads the image named by avatar, and ImgDownloadComplete finishes the job.
    /// </summary>
    public void UpdateAndSetUserAvatar() {
        string avatar = DataManager.GetInstanse().userData.avatar;

        if(avatar.Equals("fb") && !FacebookManager.GetInstance().userPicUrl.Equals(string.Empty)) {
            FacebookManager.GetInstance().SetFbAvatar(picture);
        } else {
            AssetManager.GetInstance().LoadImage(util.Util.getLoadUrlByType("avatar", avatar), util.Util.getLoadPathByType("avatar"), ImgDownloadComplete);
        }
    }

    /// <summary>
    /// Returns early if the texture widget is gone. Otherwise it builds a new masked material from
    /// the texture cached in DataLoader under this path and from the avatarMask resource.
    /// </summary>
    public void ImgDownloadComplete(string path) {

        if(picture == null) {
            return;
        }

        // Shader.Find returns null when the shader is not in the build, so this shader name must
        // be included.
        Material photoMaterial = new Material(Shader.Find("Unlit/Transparent Masked"));
        photoMaterial.SetTexture("_MainTex", loader.DataLoader.getInstance().textures[path]);
        photoMaterial.SetTexture("_Mask", Resources.Load("avatarMask") as Texture);
        picture.material = photoMaterial;
    }

    /// <summary>
    /// Shows Google sign-in and, while Facebook is logged out, the red login hint.
    /// </summary>
    public void ChangeToSignInBtn() {
        gplusSignOutBtn.SetActive(false);
        gplusSignInBtn.SetActive(true);
        RepositionSocialButtonsGrid();

        if(!FB.IsLoggedIn) {
            loginTxt.gameObject.SetActive(true);
            loginTxt.text = StringsConstants.login_progress;
            loginTxt.color = redColor;
        }
    }

    /// <summary>
    /// Shows Google sign-out and, while Facebook is logged out, a green game-saved message.
    /// </summary>
    public void ChangeToSignOutBtn() {
        gplusSignInBtn.SetActive(false);
        RepositionSocialButtonsGrid();
        gplusSignOutBtn.SetActive(true);

        if(!FB.IsLoggedIn) {
            loginTxt.gameObject.SetActive(true);
            loginTxt.text = StringsConstants.game_saved;
            loginTxt.color = greenColor;
        }
    }

    public void Close() {
        DialogManager.GetInstance().HideAlertDialog();
    }

    public void EnableTouches() {
    }
}
