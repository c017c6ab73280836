/*
 * Drives the panel for the breeding nest and its basket (nursery), reading the nest held by
 * QuestsBreedManager. Show sets labels, fetches the nest again and calls
 * drawBreedingNestStatusContainers. That method hides every container, then draws one nest view
 * and one basket view chosen by nestState, each split into a timer variant or a claimable variant
 * by the time left. Button handlers claim results, pay feathers for speed-ups, or open other
 * dialogs, and claiming or speeding up the basket first checks room capacity in the current cage,
 * falling back to RoomIsFull. A basket speed-up can wait: mustSpeedUp is set while the basket's
 * resources are not ready, and Update retries until they are.
 */
using data;
using loader;
using manager;
using System;
using System.IO;
using UnityEngine;
using util;

public class NestControlProperties : SemiDialog
{
    public UIButton breedBtn;
    public UIButton basketBtn;
    public UIButton claimBreedBtn;
    public UIButton claimBasketBtn;
    public UIButton speedUpCoolDownBtn;
    public UIButton speedUpBreedBtn;
    public UIButton speedUpBasketBtn;
    public UILabel breedLabel;
    public UILabel breedSpeedUpLabel;
    public UILabel breedFreeSpeedUpLabel;
    public UILabel breedSpeedUpPriceLabel;
    public UILabel basketSpeedUpLabel;
    public UILabel basketFreeSpeedUpLabel;
    public UILabel basketSpeedUpPriceLabel;
    public UISlider breedProgressBar;
    public UISlider basketProgressBar;
    public UILabel breedProgressTimerLabel;
    public UILabel basketProgressTimerLabel;
    public GameObject dogsBreedEqualContainer;
    public UITexture firstBreedDogTexture;
    public UITexture secondBreedDogTexture;
    public UISprite questionIcon;
    public UISprite SucceseedDogTexture;
    public UITexture inProgressDogTexture;
    public UILabel breedSuccessed;
    public GameObject basketProgressContainer;
    public GameObject basketReadyContainer;
    public UITexture basketBirdTexture;
    public UISprite diamondIcon;
    public UISprite diamondIconBasket;
    public GameObject NextBreedStoryContainer;
    public GameObject EmptyNestContainer;
    public GameObject EmptyBasketContainer;
    public GameObject FullNestContainerWithTimer;
    public GameObject FullNestClaimableContainer;
    public GameObject FullBasketContainerWithTimer;
    public GameObject FullBasketClaimableContainer;
    public UITexture claimableFirstDog;
    public UITexture claimableSecondDog;

    /// <summary>
    /// Cached in Awake and fetched again on every Show, so the drawing methods read the manager's
    /// current nest.
    /// </summary>
    private Nest breedingNest;

    public UILabel breedHouseLabel;
    public UILabel nurseryLabel;
    public UILabel breedBtnLabel;
    public UILabel successedLabel;
    public UILabel moveToNurseryLabel;
    public UILabel emptyBreedRoomLabel;
    public UILabel emptyNestLabel;
    public UILabel emptyNursery;
    public UILabel inProgressLabel;
    public UILabel readyLabel;
    public UILabel placeLabel;
    public UILabel nextBreedStoryLabel;
    public UILabel coolDownSpeedUpLabel;
    public UILabel coolDownFreeSpeedUpLabel;
    public UILabel coolDownSpeedUpPriceLabel;
    
    /// <summary>
    /// True while a basket speed-up is waiting for resources. Each branch of SpeedUpBasket clears
    /// it, and while it is set SpeedUpBasketClick ignores further clicks.
    /// </summary>
    private bool mustSpeedUp;

    private void Awake()
    {
        breedingNest = QuestsBreedManager.GetInstance().nest;

        AssetManager.GetInstance().ClearDownloadDataList();
    }

    private void Start()
    {
        EventDelegate.Add(breedBtn.onClick, BreedBtnClick);
        EventDelegate.Add(basketBtn.onClick, BasketBtnClick);
        EventDelegate.Add(claimBreedBtn.onClick, ClaimBreedClick);
        EventDelegate.Add(claimBasketBtn.onClick, ClaimBasketClick);

        EventDelegate.Add(speedUpBreedBtn.onClick, SpeedUpBreedClick);
        EventDelegate.Add(speedUpBasketBtn.onClick, SpeedUpBasketClick);
        EventDelegate.Add(speedUpCoolDownBtn.onClick, SpeedUpCoolDownClick);
    }

    public override void Update()
    {
        base.Update();

        // Polled every frame: once the basket's resources are ready, the deferred speed-up runs
        // and the flag is cleared inside SpeedUpBasket.
        if (mustSpeedUp)
        {
            if (breedingNest.resourcesForBasketParrot)
            {
                SpeedUpBasket();
            }
        }
    }
    
    public void Show()
    {
        // The base Show runs only when the panel is closed, so calling Show on an open panel just
        // refreshes its labels and containers.
        if (!IsOpen)
        {
            base.Show(false);
        }

        breedHouseLabel.text = StringsConstants.breed_house;
        nurseryLabel.text = StringsConstants.nursery;
        breedLabel.text = StringsConstants.breed;
        breedBtnLabel.text = StringsConstants.breed;
        successedLabel.text = StringsConstants.succsseed;
        moveToNurseryLabel.text = StringsConstants.move_to_nursery;
        emptyBreedRoomLabel.text = StringsConstants.breed_room_is_empty;
        emptyNestLabel.text = StringsConstants.nest_empty;
        emptyNursery.text = StringsConstants.empty_nursery;
        inProgressLabel.text = StringsConstants.in_progress;
        readyLabel.text = StringsConstants.ready;
        placeLabel.text = StringsConstants.place;
        breedFreeSpeedUpLabel.text = StringsConstants.free_speedup;
        basketFreeSpeedUpLabel.text = StringsConstants.free_speedup;
        coolDownFreeSpeedUpLabel.text = StringsConstants.free_speedup;
        coolDownSpeedUpLabel.text = StringsConstants.speedup;
        basketSpeedUpLabel.text = StringsConstants.speedup;
        breedSpeedUpLabel.text = StringsConstants.speedup;

        breedingNest = QuestsBreedManager.GetInstance().nest;
        drawBreedingNestStatusContainers();
    }

    public void drawBreedingNestStatusContainers()
    {
        // Everything is hidden first so that containers from the previous state do not stay
        // visible. States other than the four below leave the panel blank after this reset.
        ResetAllContainers();

        // FREE_NEST draws both empty, FULL_NEST a full nest with an empty basket, FULL_BASKET the
        // reverse, and FULL_NEST_BASKET both full.
        if (breedingNest.nestState == Nest.FREE_NEST)
        {
            DrawEmptyBasket();
            DrawEmptyNest();
        }
        else if (breedingNest.nestState == Nest.FULL_NEST)
        {
            DrawFullNest();
            DrawEmptyBasket();
        }
        else if (breedingNest.nestState == Nest.FULL_BASKET)
        {
            DrawEmptyNest();
            DrawFullBasket();
        }
        else if (breedingNest.nestState == Nest.FULL_NEST_BASKET)
        {
            DrawFullNest();
            DrawFullBasket();
        }
    }

    public void  InitGeneIcon()
	{
        // The child gene id comes from the two parent genes as a string and is parsed to an int; a
        // result of "3" gives the sprite name "gene_3". int.Parse throws if the string is not
        // numeric.
        int resultId = int.Parse(Util.GetChildGeneIdByParentsGenes(breedingNest.firstDogData.geneId, breedingNest.secondDogData.geneId));
        questionIcon.spriteName = "gene_" + resultId;
    }

    public void InitSucceedDogIcon()
    {
        // Uses the same gene lookup as InitGeneIcon, but sets the icon in the claimable view.
        int resultId = int.Parse(Util.GetChildGeneIdByParentsGenes(breedingNest.firstDogData.geneId, breedingNest.secondDogData.geneId));
        SucceseedDogTexture.spriteName = "gene_" + resultId;
    }

    public void ResetAllContainers()
    {
        HideEmptyNest();
        HideEmptyBasket();
        HideFullNestWithTimer();
        HideFullNestClaimable();
        HideFullBasketWithTimer();
        HideFullBasketClaimable();
        // Passing zero hides the next-story countdown and restores the breed button and label as
        // the default before a state is drawn.
        SetNextBreedTimerLabel(0);
    }

    public void DrawEmptyBasket()
    {
        EmptyBasketContainer.SetActive(true);
    }

    public void HideEmptyBasket()
    {
        EmptyBasketContainer.SetActive(false);
    }

    public void DrawEmptyNest()
    {
        EmptyNestContainer.SetActive(true);
        breedLabel.text = StringsConstants.nest_is_empty;

        // Every nest entry with cooldown left sets the same labels, so if several have cooldown,
        // the last one enumerated decides what is shown.
        foreach (var item in QuestsBreedManager.GetInstance().nestsDatas)
        {
            if (item.Value.remainingCoolDownTime > 0)
            {
                // A price of zero or less shows the free speed-up label instead of a feather
                // price.
                int feartherSpeedupCount = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(item.Value.remainingCoolDownTime);
                
                if (feartherSpeedupCount > 0)
                {
                    coolDownSpeedUpLabel.gameObject.SetActive(true);
                    coolDownFreeSpeedUpLabel.gameObject.SetActive(false);
                    coolDownSpeedUpPriceLabel.text = feartherSpeedupCount.ToString();
                }
                else
                {
                    coolDownSpeedUpLabel.gameObject.SetActive(false);
                    coolDownFreeSpeedUpLabel.gameObject.SetActive(true);
                }

                SetNextBreedTimerLabel((long)item.Value.remainingCoolDownTime);
            }
        }

        // The breed button's look is refreshed each time the empty nest is drawn, because the
        // unlock level can be passed between draws.
        DrawBreedBtnState();
    }

    public void HideEmptyNest()
    {
        EmptyNestContainer.SetActive(false);
    }

    public void DrawBreedBtnState()
    {
        var breedLevel = DataManager.GetInstanse().userData.configData.breedUnlockLevel;
        var userLevel = DataManager.GetInstanse().userData.level;

        // Below the unlock level the button only looks disabled (grey sprite, half-alpha label).
        // It still receives clicks, and BreedBtnClick repeats the level check. For example, an
        // unlock level of 5 and user level 4 give the disabled look.
        if (userLevel >= breedLevel)
        {
            breedBtn.normalSprite = "btn_pink";
            breedBtn.pressedSprite = "btn_pink";

            breedBtnLabel.alpha = 1f;
        }
        else
        {
            breedBtn.normalSprite = "btn_disabled";
            breedBtn.pressedSprite = "btn_disabled";

            breedBtnLabel.alpha = 0.5f;
        }
    }

    public void ShowNextBreedStoryContainer(long value)
    {
        NextBreedStoryContainer.SetActive(true);
        // The remaining seconds are formatted by Util and appended to the localized prefix. The
        // breed button is hidden while the countdown is shown.
        nextBreedStoryLabel.text = StringsConstants.next_story_in_text + Util.convertTimeInSecondsToString(value);
        breedBtn.gameObject.SetActive(false);
    }

    public void HideNextBreedStoryContainer()
    {
        NextBreedStoryContainer.SetActive(false);
        breedBtn.gameObject.SetActive(true);
    }

    public void SetNextBreedTimerLabel(long value)
    {
        // Any positive value shows the countdown in place of the breed label; zero or negative
        // shows the breed button and label again.
        if (value > 0)
        {
            ShowNextBreedStoryContainer(value);
            breedLabel.gameObject.SetActive(false);
        }
        else
        {
            HideNextBreedStoryContainer();
            breedLabel.gameObject.SetActive(true);
        }
    }

    public void DrawFullNestWithTimer()
    {
        FullNestContainerWithTimer.SetActive(true);
        
        LoadImage(breedingNest.firstDogData, firstBreedDogTexture);
        LoadImage(breedingNest.secondDogData, secondBreedDogTexture);

		// The first dog's breedTime is used as the seconds left for the whole pair.
		breedProgressTimerLabel.text = Util.convertTimeInSecondsToString(breedingNest.firstDogData.breedTime);
        // Progress is the share of the combined breed periods already elapsed. For example,
        // breedTime 300 with periods of 600 and 600 gives 1 - 300/1200 = 0.75.
        breedProgressBar.value = 1f - ((float)breedingNest.firstDogData.breedTime /
                                       (breedingNest.firstDogData.breedPeriod +
                                       breedingNest.secondDogData.breedPeriod));

        // The feather price comes from the time left; a price of zero or less shows the free
        // speed-up label instead.
        int feartherSpeedupCount = Util.CalculateSpeedUpFeatherBasedOnRemainingTime(breedingNest.firstDogData.breedTime);
        if (feartherSpeedupCount > 0)
        {
            breedSpeedUpLabel.gameObject.SetActive(true);
            breedFreeSpeedUpLabel.gameObject.SetActive(false);
            breedSpeedUpPriceLabel.text = feartherSpeedupCount.ToString();
        }
        else
        {
            breedSpeedUpLabel.gameObject.SetActive(false);
            breedFreeSpeedUpLabel.gameObject.SetActive(true);
        }

		InitGeneIcon();
	}

    public void HideFullNestWithTimer()
    {
        FullNestContainerWithTimer.SetActive(false);
    }

    public void DrawFullNestClaimable()
    {
        FullNestClaimableContainer.SetActive(true);
        LoadImage(breedingNest.firstDogData, claimableFirstDog);
        LoadImage(breedingNest.secondDogData, claimableSecondDog);
		InitSucceedDogIcon();
	}

    public void HideFullNestClaimable()
    {
        FullNestClaimableContainer.SetActive(false);
    }

    public void DrawFullBasketWithTimer()
    {
        FullBasketContainerWithTimer.SetActive(true);

        // Progress is the elapsed share of the egg period. For example, 120 seconds left of a
        // 480-second period gives 1 - 120/480 = 0.75.
        basketProgressBar.value = 1 - ((float)breedingNest.basketParrot.ageChangeTimeSeconds /
                                       (breedingNest.basketParrot.eggPeriod));

        basketProgressTimerLabel.text = Util.convertTimeInSecondsToString(breedingNest.basketParrot.ageChangeTimeSeconds);

        // Priced the same way as the breed speed-up, from the basket's seconds left.
        var feartherSpeedupCount = Util.CalculateSpeedUpFeatherBasedOnRemainingTime(breedingNest.basketParrot.ageChangeTimeSeconds);

        if (feartherSpeedupCount > 0)
        {
            basketSpeedUpPriceLabel.text = feartherSpeedupCount.ToString();

            basketSpeedUpLabel.gameObject.SetActive(true);
            basketFreeSpeedUpLabel.gameObject.SetActive(false);
        }
        else
        {
            basketSpeedUpLabel.gameObject.SetActive(false);
            basketFreeSpeedUpLabel.gameObject.SetActive(true);
        }

        LoadImage(breedingNest.basketParrot, inProgressDogTexture);
    }

    public void HideFullBasketWithTimer()
    {
        FullBasketContainerWithTimer.SetActive(false);
    }

    public void DrawFullBasketClaimable()
    {
        FullBasketClaimableContainer.SetActive(true);
        LoadImage(breedingNest.basketParrot, basketBirdTexture);
    }

    public void HideFullBasketClaimable()
    {
        FullBasketClaimableContainer.SetActive(false);
    }

    public void DrawFullNest()
    {
        // Time left above zero picks the countdown view; zero or less means the breed is done and
        // can be claimed.
        if (breedingNest.firstDogData.breedTime > 0)
        {
            DrawFullNestWithTimer();
        }
        else
        {
            DrawFullNestClaimable();
        }
    }

    public void DrawFullBasket()
    {
        // Seconds above zero show the timer view; zero or less shows the basket as ready to claim.
        if (breedingNest.basketParrot.ageChangeTimeSeconds > 0)
        {
            DrawFullBasketWithTimer();
        }
        else
        {
            DrawFullBasketClaimable();
        }
    }

    //****************************BUTTONS LISTENERS***************************

    public void BreedBtnClick()
    {
        // The panel is hidden before the level check, so it closes even when only a toast follows.
        Hide();

        var targetLevel = DataManager.GetInstanse().userData.configData.breedUnlockLevel;

        if (DataManager.GetInstanse().userData.level >= targetLevel)
        {
            manager.DialogManager.GetInstance().ShowQuestsStoryDialog(false);

            // The quest story dialog is null-checked here before its breed tab is set up.
            if (GameScene.instance.questStoryDialog != null)
            {
                GameScene.instance.questStoryDialog.CheckBreedTab();
                GameScene.instance.questStoryDialog.InitBreedTab();
            }
        }
        else
        {
            // The toast inserts the unlock level into the localized template.
            Util.ShowToastMassage(string.Format(StringsConstants.unlocks_at_level, targetLevel),
                Color.white, UtilConstants.TOAST_TIME);
        }
    }

    public void BasketBtnClick()
    {
        // The empty-basket button only informs the player and changes no state.
        Util.ShowToastMassage(StringsConstants.free_nest_panel_empty, Color.white, UtilConstants.TOAST_TIME);
    }

    public void ClaimBreedClick()
    {
        QuestsBreedManager.GetInstance().ClaimBreed();
    }

    public void ClaimBasketClick()
    {
        var curCage = DataManager.GetInstanse().GetUserCurCage();

        // Capacity compares the big birds already in the current cage with the pet limit for that
        // cage's upgrade level. For example, 6 of 6 goes to RoomIsFull, while 5 of 6 logs the
        // nurture event and claims the basket.
        var cagePetCount = curCage.getCageBigBirdsCount(curCage.index);
        var totalRoomPetCount = DataManager.GetInstanse().GetCageUpgradeData(curCage.level, curCage.cageId).petCount;

        if (cagePetCount >= totalRoomPetCount)
        {
            RoomIsFull();
        }
        else
        {
            AnalyticsManager.instance
                .LogEventCreatureNurture(breedingNest.basketParrot, 
                    DataManager.GetInstanse().GetUserCurCage().index);

            breedingNest.ClaimBusket();
        }
    }

    public void SpeedUpBreedClick()
    {
        QuestsBreedManager.GetInstance().SpeedUpBreedClick();
    }

    public void SpeedUpCoolDownClick()
    {   
        // Every nest entry with cooldown left is charged separately. A shortfall on one opens the
        // buy-feather dialog, and the loop then moves on to the next entry.
        foreach (var item in QuestsBreedManager.GetInstance().nestsDatas)
        {
            if (item.Value.remainingCoolDownTime > 0)
            {
                var featherCount = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(item.Value.remainingCoolDownTime);

                if (DataManager.GetInstanse().userData.feather >= featherCount)
                {
                    // The feather count is passed negated with the cooldown-claim action, and the
                    // nest's cooldown is sped up after that call.
                    ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BREED_COOL_DOWN_CLAIM, -featherCount, false);

                    QuestsBreedManager.GetInstance().nest.SpeedUpCoolDown();

                    // The timer is redrawn from the entry's cooldown as read after
                    // SpeedUpCoolDown, and the same value is logged to analytics.
                    SetNextBreedTimerLabel((long)item.Value.remainingCoolDownTime);

                    AnalyticsManager.instance
                    .LogSpeedUpEvent(AnalyticsManager.EVENT_BREED_COOL_DOWN_SPEED_UP, featherCount,
                                     (long)item.Value.remainingCoolDownTime);
                }
                else
                {
                    manager.DialogManager.GetInstance().ShowBuyFeatherDialog();
                }
            }
        }
    }

    public void SpeedUpBasketClick()
    {
        // Clicks are ignored while a deferred speed-up is pending. If resources are ready, the
        // speed-up runs now; otherwise a loading screen shows and Update finishes it later.
        if (!mustSpeedUp)
        {
            if (breedingNest.resourcesForBasketParrot)
            {
                SpeedUpBasket();
            }
            else
            {
                DialogManager.GetInstance().ShowLoadingScreen();

                mustSpeedUp = true;
            }
        }
    }

    private void SpeedUpBasket()
    {
        // Hides the loading screen shown by the deferred path. This call also runs when
        // SpeedUpBasket is reached directly from the click.
        DialogManager.GetInstance().HideLoadingScreen();

        var curCage = DataManager.GetInstanse().GetUserCurCage();

        var petCount = curCage.getCageBigBirdsCount(curCage.index);
        var maxPetCount = DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().GetUserCurCage().level, DataManager.GetInstanse().GetUserCurCage().cageId).petCount;

        // A full room sends the player to RoomIsFull, with no feathers spent and the pending flag
        // cleared.
        if (petCount >= maxPetCount)
        {
            RoomIsFull();

            mustSpeedUp = false;
        }
        else
        {
            var feartherSpeedupCount
                =
                Util.CalculateSpeedUpFeatherBasedOnRemainingTime(
                   breedingNest.basketParrot.ageChangeTimeSeconds);

            // With enough feathers, the negated price is passed with the basket-claim action and
            // the basket is sped up. The analytics event then logs ageChangeTimeSeconds as read
            // after SpeedUpBusket.
            if (DataManager.GetInstanse().userData.feather >= feartherSpeedupCount)
            {
                ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BASKET_CLAIM, -feartherSpeedupCount, false);

                breedingNest.SpeedUpBusket();

                mustSpeedUp = false;

                AnalyticsManager.instance
                    .LogSpeedUpEvent(AnalyticsManager.EVENT_NURSERY_SPEED_UP, feartherSpeedupCount,
                        breedingNest.basketParrot.ageChangeTimeSeconds);
            }
            else
            {
                // The flag is cleared before the buy-feather dialog opens, so the speed-up is not
                // retried from Update.
                mustSpeedUp = false;

                DialogManager.GetInstance().ShowBuyFeatherDialog();
            }
        }
    }

    public void RoomIsFull()
    {
        // With more than one cage the player can move the basket bird elsewhere: the alert dialog
        // is hidden, and this panel is hidden too unless the game is in close-up view. The cage
        // switcher then opens for the basket parrot from the current cage's index.
        if (DataManager.GetInstanse().userData.cages.Count > 1)
        {
            DialogManager.GetInstance().HideAlertDialog();

            if (!GameModeManager.instance.IsCloseUpView())
            {
                Hide();
            }

            GameScene.instance.cagesSwitchDialogScript.Show();
            GameScene.instance.cagesSwitchDialogScript.InitSwitchCageView(DataManager.GetInstanse().userData.cages, DataManager.GetInstanse().GetUserCurCage().index, breedingNest.basketParrot, DataManager.GetInstanse().userData.configData.cageLevelsList.Count, false, false, true);
        }
        else
        {
            // With a single cage, the toast shows the current cage's pet limit in its message.
            Util.ShowToastMassage(string.Format(StringsConstants.breed_count_limit_more,
                (DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().GetUserCurCage().level, DataManager.GetInstanse().GetUserCurCage().cageId).petCount)),
                Color.white, UtilConstants.TOAST_TIME);
        }
    }

    private void LoadImage(BirdData birdData, UITexture targetTexture)
    {
        // A null bird loads nothing and leaves the texture unchanged.
        if (birdData == null)
        {
            return;
        }

        var imageName = birdData.birdId;

        try
        {
            // The local folder for small bird images is created if it does not exist, before the
            // download is requested.
            if (!Directory.Exists(UtilConstants.SHOP_BIRD_SMALL_PATH))
            {
                Directory.CreateDirectory(UtilConstants.SHOP_BIRD_SMALL_PATH);
            }

            // Requests "<birdId>.png" from the small-bird URL. The target texture goes along as
            // the callback parameter, so ImgDownloadComplete knows which widget gets the image.
            AssetManager.GetInstance()
                .DownloadParam(UtilConstants.SHOP_BIRDS_SMALL_URL + imageName + ".png",
                UtilConstants.SHOP_BIRD_SMALL_PATH, false, ImgDownloadComplete, targetTexture);
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);

            throw e;
        }
    }

    public void ImgDownloadComplete(string path, object param)
    {
        // Callbacks whose parameter is not a UITexture are ignored. Otherwise the texture is
        // looked up by path in DataLoader's texture table.
        if (param == null || !(param is UITexture))
        {
            return;
        }

        (param as UITexture).mainTexture = DataLoader.getInstance().textures[path];
    }

    public override bool CheckTouch(Vector2 touchPosition, RaycastHit[] worldHits, RaycastHit[] uiHits)
    {
        // The panel claims a touch when any world hit carries a Nest component; UI hits are not
        // checked.
        foreach (var t in worldHits)
        {
            if (t.transform != null && t.transform.GetComponent<Nest>() != null)
            {
                return true;
            }
        }

        return false;
    }
}
