/*
 * Drives the room panel as a SemiDialog: it switches between a compact and an expanded container,
 * lets the player collect the accumulated coin budget, opens the room upgrade dialog and shows the
 * room's wall and floor art. Awake wires every button once and sets the upgrade button's look, and
 * each container switch runs that same check again so the look follows the current cage and player
 * data. In friend view the collect, upgrade and level widgets are hidden, and the textures come
 * from the friend's cage instead of the user's. Wall and floor images load asynchronously and
 * arrive through two callbacks, each writing into its own UITexture.
 */
using UnityEngine;
using loader;
using manager;
using util;

public class RoomMenuDialog : SemiDialog
{
    public UISprite roomUbgradeBtnArrow;
    public GameObject roomBigContainer;
    public GameObject roomSmallContainer;
    public UIButton roomExpandButton, roomCollapseButton;
    public UITexture roomFloorTexture;
    public UITexture roomWallTexture;
    public UILabel roomLVLabel, roomLevelValLabel;
    public Transform menuBtnTransform;
	public UIButton roomCollectBtn, roomCollectBtnBig;
	public UILabel collectVal, collectValBig;
    public UILabel staticUpgradeText, staticRoomInfoText, upgradeVal;
    public UIButton roomUbgradeBtn;
    public UISprite roomBgHeadBig;
    public GameObject roomLevelContainer;
    public UILabel friendName;
    public UISprite pencil;
    public UISprite roomShadowOverlap;
    public Color upgradeShadowEffectColor;
    public UISprite roomUpgradeBtnBg;
    public UISprite canUpgradeFlag;
    public UISprite roomUpgradeTutorialArrow;
    public UILabel canUpgradeExclamation;
    /// <summary>
    /// Set to small by ShowRoomBigContainer and to big by ShowRoomSmallContainer; this class only
    /// writes it.
    /// </summary>
    public RoomContainerMode curMode;

    public enum RoomContainerMode
    {
        small = 0,
        big = 1
    }

    void Awake()
    {
        // Expand opens the big container through ShowRoomSmallContainer, and collapse returns to
        // the small one through ShowRoomBigContainer.
        EventDelegate.Add(roomExpandButton.onClick, new EventDelegate.Callback(ShowRoomSmallContainer));
        EventDelegate.Add(roomCollapseButton.onClick, new EventDelegate.Callback(ShowRoomBigContainer));
        // Clicking the shadow overlay rebuilds the cage cells through CagesBtnClick.
        EventDelegate.Add(roomShadowOverlap.GetComponent<UIButton>().onClick, new EventDelegate.Callback(CagesBtnClick));
        // The budget is read for the money animation and for the particle check before ClaimBudget
        // runs, so both use the amount being claimed. Sound and animation play even at zero, but
        // particles and coin shine play only when that amount is positive.
        EventDelegate.Add(roomCollectBtn.onClick, () =>
            {
                ClaimSound();
                Util.AnimateMoney(CurrencyCollectorFactory.instance.GetCurrontBudget(), true, roomCollectBtn.transform, true, 0, false, CoinPrefab.Type.Coin);
                if (CurrencyCollectorFactory.instance.GetCurrontBudget() > 0)
                {
                    ParticlesManager.GetInstance().Create(ParticlesManager.COIN_PARTICLES_2D, roomCollectBtn.transform.position, false, true, 0);
                    GameScene.instance.PlayCoinShine();
                }
                CurrencyCollectorFactory.instance.ClaimBudget();
            });

        // Same sequence as the small collect button, but the animation and particles start from
        // the big button's position.
        EventDelegate.Add(roomCollectBtnBig.onClick, () =>
            {
                ClaimSound();
                Util.AnimateMoney(CurrencyCollectorFactory.instance.GetCurrontBudget(), true, roomCollectBtnBig.transform, true, 0, false, CoinPrefab.Type.Coin);
                if (CurrencyCollectorFactory.instance.GetCurrontBudget() > 0)
                {
                    ParticlesManager.GetInstance().Create(ParticlesManager.COIN_PARTICLES_2D, roomCollectBtnBig.transform.position, false, true, 0);
                    GameScene.instance.PlayCoinShine();
                }
                CurrencyCollectorFactory.instance.ClaimBudget();
            });

        EventDelegate.Add(roomUbgradeBtn.onClick, new EventDelegate.Callback(UpgradeRoom));

        // These labels are filled again in InitUpgradeButtonState, which runs right after.
        staticUpgradeText.text = StringsConstants.upgrade;
        staticRoomInfoText.text = StringsConstants.room_info;

        InitUpgradeButtonState();
    }

    public void ShowRoomUpgradeTutorialArrow() { roomUpgradeTutorialArrow.gameObject.SetActive(true); }

    public void HideRoomUpgradeTutorialArrow() { roomUpgradeTutorialArrow.gameObject.SetActive(false); }

    /// <summary>
    /// Hides the tutorial arrow, then opens the upgrade dialog with the level data of the user's
    /// current cage.
    /// </summary>
    public void UpgradeRoom()
    {
        HideRoomUpgradeTutorialArrow();
        manager.DialogManager.GetInstance().ShowRoomUpgradeDialog(DataManager.GetInstanse().GetCageLevelData(DataManager.GetInstanse().GetUserCurCage().cageId));
    }

    /// <summary>
    /// Looks up the upgrade record for the level after the current cage level. For example, a cage
    /// at level 3 fetches the record for level 4 of that cage id.
    /// </summary>
    public void InitUpgradeButtonState()
    {
        int nextLevel = DataManager.GetInstanse().GetUserCurCage().level + 1;
        CageUpgrade cageUpgradeData = DataManager.GetInstanse().GetCageUpgradeData(nextLevel, DataManager.GetInstanse().GetUserCurCage().cageId);

        staticUpgradeText.text = StringsConstants.upgrade;
        staticRoomInfoText.text = StringsConstants.room_info;

        // A null record leaves the button sprites and label style as they were.
        if (cageUpgradeData != null)
        {
            // Unlocks when the required player level is at or below the player's level. With a
            // requirement of 10, a player at level 10 gets the blue button and a player at level 9
            // gets the disabled one.
            if (cageUpgradeData.userLevel <= DataManager.GetInstanse().userData.level)
            {
                roomUbgradeBtn.normalSprite = "btn_blue";
                roomUbgradeBtn.pressedSprite = "btn_blue";

                staticUpgradeText.color = new Color(255f, 255f, 255f, 1.0f);
                staticUpgradeText.effectStyle = UILabel.Effect.Shadow;
                staticUpgradeText.effectColor = upgradeShadowEffectColor;
                staticUpgradeText.effectDistance = new Vector2(1, 3);
            }
            else
            {
                roomUbgradeBtn.normalSprite = "btn_disabled";
                roomUbgradeBtn.pressedSprite = "btn_disabled";

                staticUpgradeText.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
                staticUpgradeText.effectStyle = UILabel.Effect.None;
            }
        }

    }

    /// <summary>
    /// Punch-scales the exclamation label and shows the can-upgrade flag;
    /// StopRoomUpgradeBtnAnimation only hides the flag again.
    /// </summary>
    public void StartRoomUpgradeBtnAnimation()
    {
        Util.PunchScaleGO(canUpgradeExclamation.gameObject);
        canUpgradeFlag.gameObject.SetActive(true);
        if (DataManager.GetInstanse().userData.level <= DataManager.GetInstanse().userData.configData.buttonsAnimationMaxLevel)
        {
        }
    }

    public void StopRoomUpgradeBtnAnimation()
    {
        canUpgradeFlag.gameObject.SetActive(false);
    }

    public void CagesBtnClick()
    {
        GameScene.instance.InitCageCells();
    }

	/// <summary>
	/// Writes the same text to both collect labels, so the small and big views show the same
	/// amount.
	/// </summary>
	public void InitCollectorValue (string labelValue)
	{
		collectVal.text = labelValue;
		collectValBig.text = labelValue;
	}

    /// <summary>
    /// On first use, caches the main camera's AudioSource in the inherited clickSoundSource, then
    /// plays the coin-claim sound through it.
    /// </summary>
    public void ClaimSound()
    {
        if (clickSoundSource == null)
        {
            clickSoundSource = Camera.main.GetComponent<AudioSource>();
        }
        SoundManager.getInstance().playSound(SoundManager.COIN_CLAIM, clickSoundSource, false);
    }

    /// <summary>
    /// Passes straight to SemiDialog.Show, where isStationary decides whether another panel may
    /// replace this one.
    /// </summary>
    override public void Show(bool isStationary)
    {
		base.Show (isStationary);
    }

    /// <summary>
    /// Hides the big collect button, the upgrade button, the collapse button, the big header, the
    /// level block and the pencil; HideFriendsModeView turns them back on.
    /// </summary>
    public void ShowFriendsModeView(){

        roomCollectBtnBig.gameObject.SetActive(false);
        roomUbgradeBtn.gameObject.SetActive(false);
        roomCollapseButton.gameObject.SetActive(false);
        roomBgHeadBig.gameObject.SetActive(false);
		roomLevelContainer.SetActive(false);
		pencil.gameObject.SetActive (false);
    }

    public void HideFriendsModeView(){
        roomCollectBtnBig.gameObject.SetActive(true);
        roomUbgradeBtn.gameObject.SetActive(true);
        roomCollapseButton.gameObject.SetActive(true);
        roomBgHeadBig.gameObject.SetActive(true);
		roomLevelContainer.SetActive (true);
		pencil.gameObject.SetActive (true);
        // Leaving friend view also resets the panel to the compact container and refreshes the
        // upgrade button.
        ShowRoomBigContainer();
    }
		


    /// <summary>
    /// Hides the tutorial arrow, shows the small container, hides the big one and enables its
    /// TweenPosition, then refreshes the upgrade button.
    /// </summary>
    public void ShowRoomBigContainer()
    {
        HideRoomUpgradeTutorialArrow();
        curMode = RoomContainerMode.small;
        roomSmallContainer.SetActive(true);
        roomBigContainer.SetActive(false);
        roomBigContainer.GetComponent<TweenPosition>().enabled = true;

        InitUpgradeButtonState();
    }

    /// <summary>
    /// Shows the big container, stops its TweenPosition and rewinds it to the start, then refreshes
    /// the upgrade button. Unlike ShowRoomBigContainer, it leaves the tutorial arrow as it is.
    /// </summary>
    public void ShowRoomSmallContainer()
    {
        curMode = RoomContainerMode.big;
        roomSmallContainer.SetActive(false);
        roomBigContainer.SetActive(true);
        roomBigContainer.GetComponent<TweenPosition>().enabled = false;
        roomBigContainer.GetComponent<TweenPosition>().ResetToBeginning();

        InitUpgradeButtonState();
    }

    /// <summary>
    /// Only forwards to SetRoomImage.
    /// </summary>
    public void InitTextures()
    {
        SetRoomImage();
    }

    public void SetRoomImage()
    {
		// Get current cage texture
		string img_wall = string.Empty;
		string img_floor = string.Empty;

		// Own cages read the user's current cage, while friend view reads the friend's cage at the
		// index stored in the user's cageData. In both cases the theme ids of the "wall" and
		// "floor" entries become file names, so theme id 7 gives "7.png".
		if (Global.currentViewMode != Global.ViewMode.viewModeFriend)
		{
			if (DataManager.GetInstanse().GetUserCurCage().themeDataList != null)
			{
				img_wall = DataManager.GetInstanse().GetUserCurCage().themeDataList["wall"].themeId + ".png";
				img_floor = DataManager.GetInstanse().GetUserCurCage().themeDataList["floor"].themeId + ".png";
			}
		}
		else
		{
			int index = DataManager.GetInstanse().userData.cageData.index;

			if (DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList != null)
			{
				img_wall = DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList["wall"].themeId + ".png";
				img_floor = DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList["floor"].themeId + ".png";
			}
		}

		// download images and assign to UITexture
		if (!img_wall.Equals(string.Empty) && !img_floor.Equals(string.Empty))
		{
			// The loads start only when both names were found, so a null themeDataList means
			// nothing is loaded. Each image has its own completion callback.
			AssetManager.GetInstance().LoadImage(UtilConstants.CAGES_BACKGROUNDS_URL + img_wall, UtilConstants.CAGES_BACKGROUND_PATH, ImgDownloadCompleteWall);
			AssetManager.GetInstance().LoadImage(UtilConstants.CAGES_BACKGROUNDS_URL + img_floor, UtilConstants.CAGES_BACKGROUND_PATH, ImgDownloadCompleteFloor);
		}
    }

    /// <summary>
    /// Called with the loaded path. The this == null test uses Unity's overloaded equality, which
    /// is true once the component is destroyed, so a late callback does nothing. If no wall texture
    /// is assigned, it falls back to a UITexture on this object and stops if there is none. The
    /// texture is then read from DataLoader's cache by path.
    /// </summary>
    public void ImgDownloadCompleteWall(string path)
    {
        if (this == null)
        {
            return;
        }
        if (roomWallTexture == null)
        {
            roomWallTexture = GetComponent<UITexture>();
            if (roomWallTexture == null)
            {
                return;
            }
        }
        roomWallTexture.mainTexture = DataLoader.getInstance().textures[path];
    }

    /// <summary>
    /// Same steps as ImgDownloadCompleteWall, applied to the floor texture.
    /// </summary>
    public void ImgDownloadCompleteFloor(string path)
    {        
        if (this == null)
        {
            return;
        }
        if (roomFloorTexture == null)
        {
            roomFloorTexture = GetComponent<UITexture>();
            if (roomFloorTexture == null)
            {
                return;
            }
        }
        roomFloorTexture.mainTexture = DataLoader.getInstance().textures[path];
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
