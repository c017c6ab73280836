/*
 * Shows a semi-modal info card for a dog picked in the scene. Show binds a DogAI and its BirdData,
 * then fills labels, the star row and the rarity card background. It also reads coin, level-up and
 * progress values from the dog's PetLevelUpFood component. The dog image is not loaded directly:
 * Show sets a flag, the next Update starts the async load, and the callback applies the texture
 * only if its file name matches the current URL. Buttons wired in Awake lead to food or card
 * growth, selling, moving, breeding, renaming, info and close-up zoom.
 */
using data;
using System;
using UnityEngine;
using loader;
using manager;
using util;

public class DogInfoNewDialog : SemiDialog
{
	/// <summary>
	/// Sprite names used for the sex icon.
	/// </summary>
	public static readonly string MALE_SPRITE = "male";
	public static readonly string FEMALE_SPRITE = "female";
	
	/// <summary>
	/// Card background sprite names for rarity ids 1 to 5, chosen in
	/// SetCardDynamicBgColorByRarityId.
	/// </summary>
	public static readonly string CARD_COMMON = "card_common_mini";
	public static readonly string CARD_UNCOMMON = "card_uncommon_mini";
	public static readonly string CARD_RARE = "card_rare_mini";
	public static readonly string CARD_EPIC = "card_epic_mini";
	public static readonly string CARD_LEGENDARY = "card_legendary_mini";
	
	public UISprite newCloseupImg;
	public UILabel newLabel;
	public UISprite zoomBtnImage;
	public UIButton zoomBtn;
	
	public UISprite animatedArrow;
	public GameObject cardsRequiredContainer;
	public UISprite dogLEvelBg;
	public UILabel requiredCardsLabel;
	public UILabel grownToMaximum;
	public UILabel growWithCardLabel;
	public UILabel dogPoint;
	
    public UIButton giveAwayBtn;
    public UIButton moveBtn;
    public UIButton breedBtn;
    public UIButton renameBtn;
    public UIButton infoBtn;
    public UIButton growBtn;
    public UIButton cardBtn;
    public UISprite sex;
    public UISprite gene;

    public UITexture dogTexture;
    public DogAI birdController;
    public data.BirdData petData;
    public UISprite bg;
    public UILabel title;
    public UILabel dogLevel;
    public UILabel dogCoin;
    public UILabel growText;
    public UILabel growCardText;
    public UILabel growValue;
    public UILabel cardValue;
    public UISlider dogLevelProgressBar;

    /// <summary>
    /// InitImageLoad sets this and Update consumes it, so each request starts one load on the
    /// following frame.
    /// </summary>
    private bool downloadImage;
    /// <summary>
    /// URL of the latest requested image, kept so ImgDownloadComplete can ignore a download that
    /// belongs to a previously shown dog.
    /// </summary>
    private string downloadImageUrl;

	//Stars grid
	public UIGrid starGrid;
	public GameObject starPrefab;

    public static bool reopenFlag;

    // Use this for initialization
    void Awake()
    {
        // Handlers are attached once, in Awake; later Show calls only change which dog they act on
        // through birdController and petData.
        EventDelegate.Add(giveAwayBtn.onClick, confirmBirdSellDialog);
        EventDelegate.Add(moveBtn.onClick, Move);
        EventDelegate.Add(breedBtn.onClick, Breed);
        EventDelegate.Add(renameBtn.onClick, RenameBird);
        EventDelegate.Add(infoBtn.onClick, Info);
        EventDelegate.Add(growBtn.onClick, InitFeedGrowButton);
        EventDelegate.Add(cardBtn.onClick, InitCardForGrowButton);
		EventDelegate.Add(zoomBtn.onClick, SetZoom);
		stayAfterDialog = true;

    }
	
	//Zoom btn handlers
	public void SetZoom(){
		// The close-up state is read before toggling, and this same value picks both the icon and
		// whether close-up is started or ended.
		bool isCloseUp = manager.GameModeManager.instance.IsCloseUpView();
		
		// Using zoom once stores the preference, so later Show calls keep the "new" badge on the
		// zoom button hidden.
		PreferenceManager.getInstance().SetShowCloseupIcon(true);
		newCloseupImg.gameObject.SetActive(false);
		
		SetZoomImage(isCloseUp);

		if(!isCloseUp){
			manager.GameModeManager.instance.StartCloseUpView(birdController.transform);
			AnalyticsManager.instance.LogEventCloseUpByEventName(AnalyticsManager.EVENT_CLOSE_UP_START, "button");
		}else{
			manager.GameModeManager.instance.EndCloseUpView();
			AnalyticsManager.instance.LogEventCloseUpByEventName(AnalyticsManager.EVENT_CLOSE_UP_END, "button");
		}
	}
	
	//Set zoom icon logic
	public void SetZoomImage(bool isCloseUp){
		if(isCloseUp){
			zoomBtnImage.spriteName = "zoomOutIcon";
		}else{
			zoomBtnImage.spriteName = "zoomIcon";
		}
	}

    public void ShowAnimatedArrow()
    {
        animatedArrow.gameObject.SetActive(true);
    }

    public void HideAnimatedArrow()
    {
        animatedArrow.gameObject.SetActive(false);
    }

    public void ShowAnimateCardButton()
    {
        // The card button needs a TweenScale component; GetComponent would return null without
        // one.
        cardBtn.GetComponent<TweenScale>().enabled = true;
    }

    public void HideAnimateCardButton()
    {
        cardBtn.GetComponent<TweenScale>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        growText.text = StringsConstants.grow;
        growCardText.text = StringsConstants.grow;
        growWithCardLabel.text = StringsConstants.card_required;
        grownToMaximum.text = StringsConstants.max_level;
        newLabel.text = StringsConstants.new_with_exclamation;

    }

    public void Show(DogAI birdAI)
    {
        // Outside normal mode, or in breed mode, Show does nothing and the dialog keeps whatever
        // it showed before.
        if (Global.IsNormalMode() && !manager.GameModeManager.instance.IsBreedMode())
        {
            // base.Show runs only when the dialog is closed. Showing another dog while it is open
            // just rebinds the content.
            if (!IsOpen)
            {
                base.Show();
            }
            birdController = birdAI;
            petData = birdController.dogData;

            title.text = petData.name;
            dogLevel.text = petData.level;
            dogPoint.text = petData.trainPoint.ToString();
            SetGeneImage(petData);

            // Clears the old texture and defers the actual load to Update.
            InitImageLoad();

            // The dog's own id is passed here, so the id check inside InitCoinGenerationLabel
            // passes for this call.
            InitCoinGenerationLabel(birdController.gameObject.GetComponent<PetLevelUpFood>().GetCoinLabelValue(), birdController.dogData.userBirdId);
            // InitLevelUpLabel must run before InitLevelSlideBar, because the slide bar method
            // checks whether the first one left the bar active.
            InitLevelUpLabel(birdController.gameObject.GetComponent<PetLevelUpFood>().GetLevelUpLabelText());
            InitLevelSlideBar(birdController.gameObject.GetComponent<PetLevelUpFood>().GetSlideBarValue());

            CreateStarView(petData);
            SetCardDynamicBgColorByRarityId(petData);

            // The "new" badge on the zoom button is shown until the zoom preference has been
            // stored.
            if(PreferenceManager.getInstance().GetShowCloseupIcon()){
            	newCloseupImg.gameObject.SetActive(false);
            }else{
            	newCloseupImg.gameObject.SetActive(true);
            }


        }
    }

    public void SetCardDynamicBgColorByRarityId(data.BirdData birdData)
    {
        // Ids 1 to 5 select a sprite. The mix of else-if and plain if still sets at most one
        // sprite, since the ids are exclusive. Any other id keeps the previous background.
        if (birdData.rarityID == 1)
        {
            bg.spriteName = CARD_COMMON;
        }
        else if (birdData.rarityID == 2)
        {
            bg.spriteName = CARD_UNCOMMON;
        }
        if (birdData.rarityID == 3)
        {
            bg.spriteName = CARD_RARE;
        }
        if (birdData.rarityID == 4)
        {
            bg.spriteName = CARD_EPIC;
        }
        if (birdData.rarityID == 5)
        {
            bg.spriteName = CARD_LEGENDARY;
        }
    }

    public void CreateStarView(data.BirdData petData)
    {
		// Old stars are cleared first, then one star is added per rarity point, so rarity 3 leaves
		// three children in the grid.
		ClearStarView();
        for (int i = 0; i < petData.rarityID; i++)
        {
            CreateStarItem();
        }
	}

    public void CreateStarItem()
    {
        try
        {
            // The star keeps its prefab scale when added and is then shrunk to 0.85.
            UISprite bgSprite = NGUITools.AddChildOriginalScale(starGrid.gameObject, starPrefab).GetComponent<UISprite>();
            bgSprite.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            // The exception is rethrown after logging, so Reposition is skipped and the failure
            // reaches CreateStarView.
            throw e;
        }
        starGrid.Reposition();
    }

	public void ClearStarView(){
		// The loop ends only if each destroy removes the child from starGrid at once. If removal
		// waited until the end of the frame, childCount would never drop.
		while (starGrid.transform.childCount > 0) {	
			NGUITools.Destroy(starGrid.transform.GetChild(0).gameObject);	
		}
	}
	
    void Update()
    {
        if (downloadImage)
        {
            // The flag is cleared right after starting the load, so each InitImageLoad causes only
            // one request.
            AssetManager.GetInstance().LoadImage(petData.Url, petData.Path, ImgDownloadComplete);
            downloadImage = false;
        }
    }
	
	public void InitCardForGrowButton()
    {
        // At max level the food button does nothing; the card button handler has the same check.
        if (birdController.dogData.IsMaxLevel())
        {
            return;
        }
        PetLevelUpFood levelScript = birdController.gameObject.GetComponent<PetLevelUpFood>();

        if (levelScript != null)
        {
            levelScript.PayCardForLevelUp(cardBtn.gameObject);
        }
    }

    public void ShowCardRewuiredContainer(int cardLabelText)
    {
        cardsRequiredContainer.SetActive(true);
        requiredCardsLabel.text = cardLabelText.ToString();
    }

    public void HideCardRewuiredContainer()
    {
        cardsRequiredContainer.SetActive(false);
    }

    public void InitLevelUpLabel(string labelText)
    {
        if (birdController != null)
        {
            // Three layouts. At max level the grow buttons are hidden and the bar is pinned at 1.
            // When RequirementForLevelUp is true, the card button and required card count are
            // shown and the bar is hidden. Otherwise the food grow button is shown with the bar.
            if (birdController.dogData.IsMaxLevel())
            {
                growBtn.gameObject.SetActive(false);
                grownToMaximum.gameObject.SetActive(true);
                cardBtn.gameObject.SetActive(false);
                dogLEvelBg.gameObject.SetActive(true);
                HideCardRewuiredContainer();
                dogLevelProgressBar.gameObject.SetActive(true);
                dogLevelProgressBar.value = 1f;
                growWithCardLabel.gameObject.SetActive(false);
            }
            else if (birdController.gameObject.GetComponent<PetLevelUpFood>().RequirementForLevelUp())
            {
                growBtn.gameObject.SetActive(false);
                grownToMaximum.gameObject.SetActive(false);
                dogLevelProgressBar.gameObject.SetActive(false);
                dogLEvelBg.gameObject.SetActive(false);
                growWithCardLabel.gameObject.SetActive(true);
                cardBtn.gameObject.SetActive(true);
                growValue.text = labelText;
                cardValue.text = labelText;
                // The required count comes from the next level's food data on the dog's
                // PetLevelUpFood.
                ShowCardRewuiredContainer(birdController.gameObject.GetComponent<PetLevelUpFood>().petNextLevelFoodData.requiredCardCount);
            }
            else
            {
                growBtn.gameObject.SetActive(true);
                grownToMaximum.gameObject.SetActive(false);
                cardBtn.gameObject.SetActive(false);
                dogLevelProgressBar.gameObject.SetActive(true);
                HideCardRewuiredContainer();
                dogLEvelBg.gameObject.SetActive(true);
                growWithCardLabel.gameObject.SetActive(false);
                growValue.text = labelText;
                cardValue.text = labelText;
            }
        }
        // These run even when birdController is null and read petData, so petData must already be
        // set.
        dogLevel.text = petData.level;
        dogPoint.text = petData.trainPoint.ToString();
    }

    /// <summary>
    /// The value is only applied while the bar is visible and the dog is below max level, so the
    /// card layout or the max level value of 1 is not overwritten.
    /// </summary>
    public void InitLevelSlideBar(float value)
    {
        if (dogLevelProgressBar.gameObject.activeSelf && !(birdController != null && birdController.dogData.IsMaxLevel()))
        {
            dogLevelProgressBar.value = value;
        }
    }

    public void InitCoinGenerationLabel(string labelValue, string userBirdId)
    {
        if (birdController != null)
        {
            // The label is updated only when the given id matches the dog currently shown; other
            // ids are ignored.
            if (birdController.dogData.userBirdId.Equals(userBirdId))
            {
                dogCoin.text = labelValue;
            }
        }
    }

    public void ImgDownloadComplete(string path)
    {
        string downloadImageFileName = null;
        string pathFileName = null;

        if (downloadImageUrl != null && path != null)
        {
            // Only the last path segment is compared, slash included. A URL ending "/dogs/12.png"
            // and a cache path ending "/12.png" both give "/12.png". Both strings need a "/",
            // because LastIndexOf returns -1 otherwise and Substring throws.
            downloadImageFileName = downloadImageUrl.Substring(downloadImageUrl.LastIndexOf("/"));
            pathFileName = path.Substring(path.LastIndexOf("/"));
        }

        // A completed download for a different file, or a missing URL or path, is dropped without
        // touching the texture.
        if (downloadImageFileName == null || pathFileName == null || !downloadImageFileName.Equals(pathFileName))
        {
            return;
        }

        // Unity's overloaded equality makes a destroyed component compare equal to null, so the
        // UITexture fallback lookup is skipped after destruction.
        if (dogTexture == null && this != null)
        {
            dogTexture = base.GetComponent<UITexture>();
            if (dogTexture == null)
            {
                return;
            }
        }

        dogTexture.mainTexture = DataLoader.getInstance().textures[path] as Texture;
    }

    public void InitImageLoad()
    {
        // The flag and URL are set together so the callback filter matches this request.
        downloadImage = true;
        downloadImageUrl = petData.Url;
        if (dogTexture != null)
        {
            // Clears the previous dog's image until the new one arrives.
            dogTexture.mainTexture = null;

        }

    }

    public override bool CheckTouch(Vector2 touchPosition, RaycastHit[] worldHits, RaycastHit[] uiHits)
    {
        // Returns true when any world hit carries a DogAI component. The UI hits and the touch
        // position are not examined.
        for (int i = 0; i < worldHits.Length; ++i)
        {
            if (worldHits[i].transform != null && worldHits[i].transform.GetComponent<DogAI>() != null)
            {
                return true;
            }
        }
        return false;
    }

    public override void Hide()
    {
        // Dog materials are reset and the card button tween is stopped before the base dialog
        // hides.
        Util.ResetDogMaterials();
        HideAnimateCardButton();
        base.Hide();
    }

    public void SetGeneImage(data.BirdData birdData)
    {
        gene.spriteName = "gene_" + birdData.geneId;
    }

    void setSex(DogAI birdController)
    {
        // Any gender value other than BirdData.male gets the female sprite.
        if (petData.gender == BirdData.male)
        {
            sex.spriteName = MALE_SPRITE;
        }
        else
        {
            sex.spriteName = FEMALE_SPRITE;
        }
    }

    public void InitFeedGrowButton()
    {
        if (birdController.dogData.IsMaxLevel())
        {
            return;
        }
        PetLevelUpFood levelScript = birdController.gameObject.GetComponent<PetLevelUpFood>();

        if (levelScript != null)
        {
            levelScript.EatForLevelUp();
        }
    }

    public void RenameBird()
    {
        // The info dialog is hidden before the rename dialog opens for the same dog's game object.
        Hide();
        DialogManager.GetInstance().ShowBirdRenameDialog(birdController.gameObject);
    }

    public void Breed()
    {
        // Breeding is offered only outside breed mode; otherwise a toast is shown and nothing else
        // changes.
        if (!GameModeManager.instance.IsBreedMode())
        {
            Hide();

            // Close-up is ended before the quest dialog opens and its breed tab is checked and
            // initialized.
            if (GameModeManager.instance.IsCloseUpView())
            {
                GameModeManager.instance.EndCloseUpView();
            }
            DialogManager.GetInstance().ShowQuestsStoryDialog(false);
            GameScene.instance.questStoryDialog.CheckBreedTab();
            GameScene.instance.questStoryDialog.InitBreedTab();
        }
        else
        {
            Util.ShowToastMassage(StringsConstants.nest_blocked, Color.white, UtilConstants.TOAST_TIME);
        }
    }

    // delete some dog
    public void confirmBirdSellDialog()
    {
        // The confirmation text uses the dog's name and sell reward count. OK calls sellBird and
        // Cancel only closes the alert.
        DialogManager.GetInstance().ShowAlertDialog(null, string.Format(StringsConstants.sell_bird_message, petData.name, petData.sellReward.valueObject.count),
        StringsConstants.ok, StringsConstants.cancel, false, sellBird, Cancel);
    }

    public void initSellBird(System.Object jsonObject)
    {
        // The removal touches Unity objects, which Unity allows only from the main thread, so it
        // is queued through RunOnMainThread instead of running in the request callback.
        GameScene.instance.RunOnMainThread(RemovingBird);
    }

    public void RemovingBird()
    {
        // Every step reads petData, so it must still be the sold dog. The order is: stop its
        // currency collection, grant and sync the reward, fire the sell action, remove the dog
        // from the scene, then close the loading screen and the dialog.
        CurrencyCollectorFactory.instance.DeleteDromCurrencyCollector(petData.userBirdId);

        System.Collections.Generic.List<RewardData> rewards = new System.Collections.Generic.List<RewardData>();
        rewards.Add(petData.sellReward);
        RewardManager.GetInstance().AddAllRewardsAndSync(rewards);


        ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_SELL_BIRD, petData);
        GameScene.instance.RemoveBirdById(petData.userBirdId);
        DialogManager.GetInstance().HideLoadingScreen();
        Hide();

        if (GameModeManager.instance.IsCloseUpView())
        {
            GameModeManager.instance.EndCloseUpView();
        }
    }
	
	public void sellBird() {
        // The dog's wallet is claimed before the request, while its CurrencyCollector still
        // exists.
        birdController.gameObject.GetComponent<CurrencyCollector>().ClaimWallet();
		DialogManager.GetInstance().HideAlertDialog();
		DialogManager.GetInstance().ShowLoadingScreen();
	
		HttpClientManager.RequestObject ro = new HttpClientManager.RequestObject();
		// Only a success handler is attached; RemovingBird runs only after the server accepts the
		// sale.
		ro.onSuccess += initSellBird;
		HttpClientManager.getInstance().SellBird(petData.userBirdId, ro);
	}
	
	public void Cancel() {
		DialogManager.GetInstance().HideAlertDialog();
	}
	

	public void Info() {
		DialogManager.GetInstance().ShowAboutDogDialog(petData, true);
	}

	
	public void Move() {
		// OK on this alert leads to initSwitch; cancel only hides the alert.
		DialogManager.GetInstance().ShowAlertDialog(StringsConstants.move_dog, StringsConstants.move_bird, StringsConstants.move, StringsConstants.cancel, false, initSwitch, DialogManager.GetInstance().HideAlertDialog);
    }
	
	
	public void initSwitch() {
		DialogManager.GetInstance().HideAlertDialog();
		// In close-up view the info dialog stays open behind the cage switcher; otherwise it is
		// hidden first.
		if (!GameModeManager.instance.IsCloseUpView()) {
			Hide ();
		}
		GameScene.instance.cagesSwitchDialogScript.Show ();
		GameScene.instance.cagesSwitchDialogScript.InitSwitchCageView (DataManager.GetInstanse ().userData.cages, DataManager.GetInstanse ().GetUserCurCage().index, petData, DataManager.GetInstanse ().userData.configData.cageLevelsList.Count, true, false,false);
	}

    public override void OnTweenComplete()
    {
        base.OnTweenComplete();
        // After the tween completes, if the tutorial targets the grow or card button, the pointer
        // event fires.
        if (InputController.instance.isTutorialMode && TutorialManager.instance != null && TutorialManager.instance.tutorialObject != null)
        {
            if (TutorialManager.instance.tutorialObject.Equals(growBtn.gameObject) || TutorialManager.instance.tutorialObject.Equals(cardBtn.gameObject))
            {
                EventManager.TriggerEvent(TutorialManager.POINT_ON_GAME_OBJECT_EVENT);
            }
        }
    }
}
