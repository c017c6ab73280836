/*
 * Opens, fills and hides the game's dialogs, most of which live on the game scene, with the alert
 * dialog falling back to the loading scene when no game scene is found. Nearly every Show method
 * hands its dialog to DialogQueueManager.instance.PrepareDialog with a mode. Force-show opens it
 * at once. Sub-dialog opens it at once but does not release the queue when it closes. Queue-first
 * and queue-last make it wait its turn. Callers reach it through GetInstance, which caches the
 * scene references in static fields shared by every instance.
 */
using System.Collections.Generic;
using data;
using UnityEngine;

namespace manager
{
    public class DialogManager
    {
        /// <summary>
        /// Cached instance; GetInstance replaces it on every call that still finds no game scene.
        /// </summary>
        private static DialogManager instance;
        private static GameObject dialogPrefab;
        private static GameObject levelUpPrefab;
        private static GameObject screenShotPrefab;
        /// <summary>
        /// Public and static, so other code may set it; GetInstance only fills it while it is null.
        /// </summary>
        public static GameScene gameScene;
        /// <summary>
        /// Found on the main camera; the alert and age dialogs use it when no game scene is
        /// available.
        /// </summary>
        static LoadingScene loadingScene;

        /// <summary>
        /// Holds whichever scene's alert dialog ShowAlertDialog or ShowOkDialog picked last.
        /// </summary>
        public AlertDialog alertDialog;

        private DialogManager()
        {
        }


        public static DialogManager GetInstance()
        {
            // Each lookup runs only while its cache is null, so a reference found once is kept and
            // shared by later instances.
            if (gameScene == null)
            {
                gameScene = GameScene.instance;
            }

            if (loadingScene == null)
            {
                loadingScene = Camera.main.GetComponent<LoadingScene>();
            }

            // While no game scene exists, every call returns a new instance, so the alertDialog
            // field is not carried between calls. Once the game scene is found, the same instance
            // is reused until ClearInstance.
            if ((instance == null) || gameScene == null)
            {
                instance = new DialogManager();
            }

            return instance;
        }

        public static void ClearInstance()
        {
            // Only the instance is dropped; the cached scene references stay and are reused by the
            // next GetInstance.
            instance = null;
        }

        public void ShowSomethingWentWrong()
        {
            // Set before the alert is prepared because ShowAlertDialog sets the tag back to
            // "empty" as its last step.
            AnalyticsManager.DIALOG_PARAMETER_EXTENSION = "Something_went_wrong";
            // No title, OK quits and cancel restarts; the close button is off, so the player has
            // to pick one of the two.
            ShowAlertDialog(null, StringsConstants.json_error, StringsConstants.quit, StringsConstants.restart, false, delegate { GlobalScene.instance.QuitApplication(); }, GlobalScene.RestartGame);
        }

        public void ShowAlertDialog(string title, string description, string okLblText, string cancelLblText, bool isCloseBtnExists, EventDelegate.Callback okBtnClick, EventDelegate.Callback cancelBtnClick, Dialog.DialogAction onDialogClose = null, bool greenCancel = false)
        {
            // The game scene's alert wins when both scenes exist.
            if (gameScene != null)
            {
                alertDialog = gameScene.alertDialogScript;
            }
            else
            {
                alertDialog = loadingScene.alertDialogScript;
            }

            // The same alert object serves every request, so it is reset and its three button
            // lists are cleared before new callbacks go in; without the clears a click would also
            // run the handlers of earlier alerts.
            alertDialog.Reset();
            if (onDialogClose != null)
            {
                alertDialog.onHide += onDialogClose;
            }

            alertDialog.setTitle(title);
            alertDialog.setDescription(description);
            alertDialog.setOkLabelText(okLblText);
            alertDialog.okButton.onClick.Clear();
            alertDialog.cancelButton.onClick.Clear();
            alertDialog.closeButton.onClick.Clear();
            // The click sound is attached next to the caller's callback, not in place of it.
            EventDelegate.Add(alertDialog.okButton.onClick, okBtnClick);
            EventDelegate.Add(alertDialog.okButton.onClick, AlertDialogOkSound);
            // A null cancel label makes a one-button alert: cancel is hidden and OK is moved to x
            // = 0 in its parent, keeping its y.
            if (cancelLblText != null)
            {
                alertDialog.setCancelLabelText(cancelLblText);
                alertDialog.cancelButton.gameObject.SetActive(true);
                EventDelegate.Add(alertDialog.cancelButton.onClick, cancelBtnClick);
                EventDelegate.Add(alertDialog.cancelButton.onClick, AlertDialogCancelSound);
            }
            else
            {
                alertDialog.cancelButton.gameObject.SetActive(false);

                alertDialog.okButton.transform.localPosition = new Vector2(0, alertDialog.okButton.transform.localPosition.y);
            }

            if (isCloseBtnExists)
            {
                alertDialog.closeButton.gameObject.SetActive(true);
                // Close only hides the alert and plays the cancel sound; neither the OK nor the
                // cancel callback runs.
                EventDelegate.Add(alertDialog.closeButton.onClick, HideAlertDialog);
                EventDelegate.Add(alertDialog.closeButton.onClick, AlertDialogCancelSound);
            }
            else
            {
                alertDialog.closeButton.gameObject.SetActive(false);
            }

            if (greenCancel)
            {
                alertDialog.ChangeToGreenCancel();
            }

            // Force-show: PrepareDialog shows the alert at once instead of queueing it.
            DialogQueueManager.instance.PrepareDialog(alertDialog, Dialog.MODE_TYPE_FORCE_SHOW);

            // Runs after the alert has been prepared, so a tag set by a caller such as
            // ShowSomethingWentWrong covers this one alert only.
            AnalyticsManager.DIALOG_PARAMETER_EXTENSION = "empty";
        }

        private void AlertDialogOkSound()
        {
            // The audio source belongs to the game scene, so alerts shown in the loading scene
            // play no sound.
            if (gameScene != null)
            {
                SoundManager.getInstance().playSound(SoundManager.getInstance().GetRandomSoundNameByKey(SoundManager.CLICK_CONFIRM), gameScene.clickSoundSource);
            }
        }

        private void AlertDialogCancelSound()
        {
            if (gameScene != null)
            {
                SoundManager.getInstance().playSound(SoundManager.getInstance().GetRandomSoundNameByKey(SoundManager.CLICK_ERROR), gameScene.clickSoundSource);
            }
        }

        public void ShowGiftClaimDialog(OptimalData birdData, string title, string description, EventDelegate.Callback okBtnClick, EventDelegate.Callback cancelBtnClick, Dialog.DialogAction onDialogClose = null)
        {
            // This dialog is only taken from the game scene; there is no loading-scene fallback
            // and no Reset call.
            GiftClaimDialog giftClaimDialog = gameScene.giftClaimDialog;
            if (onDialogClose != null)
            {
                giftClaimDialog.onHide += onDialogClose;
            }

            giftClaimDialog.setTitle(title);
            giftClaimDialog.setDescription(description);
            giftClaimDialog.SetImage(birdData);

            // Both lists are cleared before adding, so only this call's buy and cancel callbacks
            // stay attached.
            giftClaimDialog.buyBtn.onClick.Clear();
            giftClaimDialog.cancelBtn.onClick.Clear();

            giftClaimDialog.setSellPrice(birdData.sellPriceCoins.ToString());

            EventDelegate.Add(giftClaimDialog.buyBtn.onClick, okBtnClick);
            EventDelegate.Add(giftClaimDialog.cancelBtn.onClick, cancelBtnClick);

            DialogQueueManager.instance.PrepareDialog(gameScene.giftClaimDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void HideGiftClaimDialog()
        {
            gameScene.giftClaimDialog.Hide();
        }

        public void ShowOkDialog(string title, string description, string okLblText, EventDelegate.Callback okBtnClick, Dialog.DialogAction onHide = null)
        {
            if (gameScene != null)
            {
                alertDialog = gameScene.alertDialogScript;
            }
            else
            {
                alertDialog = loadingScene.alertDialogScript;
            }

            // modalDialog is set after the first call and never cleared in this class. While it
            // stays true, any later ShowOkDialog shows nothing, and the first message and callback
            // stay in place. The alert itself has one OK button at x = 0 and no close button.
            if (!alertDialog.modalDialog)
            {
                ShowAlertDialog(title, description, okLblText, null, false, okBtnClick, null, onHide);
            }

            alertDialog.modalDialog = true;
        }

        public void ShowAgeDialog()
        {
            // Uses the loading scene only, so LoadingScene must be on the main camera.
            DialogQueueManager.instance.PrepareDialog(loadingScene.ageDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void HideAgeDialog()
        {
            loadingScene.ageDialog.Hide();
        }

        public void HideAlertDialog()
        {
            gameScene.alertDialogScript.Hide();
        }

        public void ShowAboutDogDialog(FlingerItemData shopBirdData, bool unlocked)
        {
            // Force-show runs Show inside PrepareDialog, so the view is filled just after the
            // dialog opens.
            if (GameScene.instance.birdInfoDialog!=null)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.birdInfoDialog, Dialog.MODE_TYPE_FORCE_SHOW);
                GameScene.instance.birdInfoDialog.InitBirdInfoView(shopBirdData,unlocked);
            }
        }

        public void ShowMiniShopConfirmDialog(FlingerItemData shopBirdData, OfferData offerData)
        {
            if (GameScene.instance.birdInfoDialog != null)
            {
                // Same dialog as ShowAboutDogDialog, filled with the mini-shop confirm view
                // instead.
                DialogQueueManager.instance.PrepareDialog(gameScene.birdInfoDialog, Dialog.MODE_TYPE_FORCE_SHOW);
                GameScene.instance.birdInfoDialog.InitMiniShopConfirmView(shopBirdData, offerData);
            }
        }

        public void ShowLevelUpDialog(string title, string description, string level, string okLblText, EventDelegate.Callback okBtnClick)
        {
            // Labels and the OK callback are set now. Queue-last means the dialog may appear only
            // after every earlier queued dialog has closed.
            LevelUpDialog levelUpDialog = gameScene.levelUpDialogScript;

            levelUpDialog.setTitle(title);
            levelUpDialog.setDescription(description);
            levelUpDialog.setLevel(level);
            levelUpDialog.setOkLabelText(okLblText);

            levelUpDialog.okButton.onClick.Clear();
            EventDelegate.Add(levelUpDialog.okButton.onClick, okBtnClick);

            DialogQueueManager.instance.PrepareDialog(levelUpDialog, Dialog.MODE_TYPE_QUEUE_LAST);
            // The goal is reported when the dialog is queued, not when the player sees it.
            GoalManager.getInstance().HandleGoal(9);
        }

        public void ShowRateDialogImmediate()
        {
            // All three must hold: rating still allowed, no tutorial running, and fewer than
            // RateDialog.DIALOG_MUST_SHOW_COUNT showings so far. The dialog is queued last, not
            // forced, and the count rises at queue time, so a queued but unseen dialog already
            // counts.
            if (DataManager.GetInstanse().userData.appRateState == util.UtilConstants.APP_CAN_RATE && !InputController.instance.isTutorialMode && gameScene.rateDialogScript.GetRateDialogShowedCount() < RateDialog.DIALOG_MUST_SHOW_COUNT)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.rateDialogScript, Dialog.MODE_TYPE_QUEUE_LAST);
                gameScene.rateDialogScript.IncrementShowedCount();
            }
        }
        public void ShowDogBubble(DogAI birdAI)
        {
            // Do nothing
        }

        public void HideDogBubble()
        {
            // Do nothing
        }


        public void HideLevelUp()
        {
            gameScene.levelUpDialogScript.Hide();
        }

        /// <summary>
        /// Only logs, then forwards to the dynamic loading screen.
        /// </summary>
        public void ShowLoadingScreen()
        {
            Debug.Log("---------------------------------------------------------------------------------------------------Loading Show");
            ShowDynamicLoadingScreen();
        }

        public void HideLoadingScreen()
        {
            Debug.Log("---------------------------------------------------------------------------------------------------Loading Hide");
            HideDynamicLoadingScreen();
        }

        /// <summary>
        /// Bypasses the dialog queue: the overlay is turned on directly, and UI touches stay
        /// blocked until HideDynamicLoadingScreen re-enables them.
        /// </summary>
        public void ShowDynamicLoadingScreen()
        {
            gameScene.loadingDialogDynamic.gameObject.SetActive(true);
            gameScene.loadingDialogDynamic.Init();
            gameScene.loadingDialogDynamic.isOpen = true;
            gameScene.GetComponent<InputController>().DisableUITouches();
        }

        /// <summary>
        /// Reverses ShowDynamicLoadingScreen, then calls onLoadingHide last, after touches are back
        /// on.
        /// </summary>
        public void HideDynamicLoadingScreen()
        {
            gameScene.loadingDialogDynamic.gameObject.SetActive(false);
            gameScene.loadingDialogDynamic.isOpen = false;
            gameScene.GetComponent<InputController>().EnableUITouches();
            gameScene.loadingDialogDynamic.onLoadingHide();
        }

        /// <summary>
        /// Same pattern as the dynamic screen but without Init; pair it with HideLoadingBlackScreen
        /// to get UI touches back.
        /// </summary>
        public void ShowLoadingBlackScreen()
        {
            gameScene.loadingBlackDialog.gameObject.SetActive(true);
            gameScene.loadingBlackDialog.isOpen = true;
            gameScene.GetComponent<InputController>().DisableUITouches();
        }

        public void HideLoadingBlackScreen()
        {
            gameScene.loadingBlackDialog.gameObject.SetActive(false);
            gameScene.loadingBlackDialog.isOpen = false;
            gameScene.GetComponent<InputController>().EnableUITouches();
            gameScene.loadingBlackDialog.onLoadingBlackHide();
        }

        public void ShowItemPropertiesDialog(ItemController itemController)
        {
            // Opened by a direct Show, so the queue manager does not record it as its current
            // dialog.
            gameScene.itemPropertiesDialogScript.Show(itemController);
        }

        public void HideItemPropertiesDialog()
        {
            gameScene.itemPropertiesDialogScript.Hide();
        }

        public void ShowBirdRenameDialog(GameObject birdObject)
        {
            // Filled before PrepareDialog, so the bird's data is in place when force-show opens
            // the dialog.
            gameScene.renameBirdScript.InitDialog(birdObject);
            DialogQueueManager.instance.PrepareDialog(gameScene.renameBirdScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowCageRenameDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.renameCageScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowUserRenameDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.renameUserScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowBreedingTipDialog(GameObject btnPosition, int geneID, bool isCollectMode)
        {
            // Sub-dialog mode: closing this popup does not let the next queued dialog in; the
            // queue waits for the dialog underneath.
            DialogQueueManager.instance.PrepareDialog(gameScene.breedingTipPopupDialog, Dialog.MODE_TYPE_SUB_DIALOG);
            gameScene.breedingTipPopupDialog.Init(btnPosition, geneID, isCollectMode);
        }

        public void ShowPossibleRewardDialog(GameObject btnPosition, ChestData chestData)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.possibleContentDialog, Dialog.MODE_TYPE_SUB_DIALOG);
            gameScene.possibleContentDialog.Init(btnPosition, chestData);
        }

        public void HidePossibleRewardDialog()
        {
            gameScene.possibleContentDialog.Hide();
        }

        public void HideBreedingTipDialog()
        {
            gameScene.breedingTipPopupDialog.Hide();
        }

        public void ShowDogNewDialog(int cardId)
        {
            // Queued last but initialised right away, so Init(cardId) runs even when Show comes
            // later from the queue.
            DialogQueueManager.instance.PrepareDialog(gameScene.dogNewDialog, Dialog.MODE_TYPE_QUEUE_LAST);
            gameScene.dogNewDialog.Init(cardId);
        }

        public void HideDogNewDialog()
        {
            gameScene.dogNewDialog.Hide();
        }

        public void ShowLanguageSelectDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.languagesSelectDialog, Dialog.MODE_TYPE_FORCE_SHOW);
            gameScene.languagesSelectDialog.Init();
        }

        public void HideLanguageSelectDialog()
        {
            gameScene.languagesSelectDialog.Hide();
        }

        /// <summary>
        /// rating defaults to 0 when the caller passes none.
        /// </summary>
        public void ShowSupportDialog(int rating = 0)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.supportDialog, Dialog.MODE_TYPE_FORCE_SHOW);
            gameScene.supportDialog.Init(rating);
        }

        public void HideSupportDialog()
        {
            gameScene.supportDialog.Hide();
        }

        public void ShowDogCollectedDialog(BirdData birdData)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.dogCollectedDialog, Dialog.MODE_TYPE_FORCE_SHOW);
            gameScene.dogCollectedDialog.Init(birdData);
        }

        public void HideDogCollectedDialog()
        {
            gameScene.dogCollectedDialog.Hide();
        }


        public void ShowFriendPopupDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.friendInfoDialog, Dialog.MODE_TYPE_SUB_DIALOG);
            gameScene.friendInfoDialog.Init();
        }

        public void HideFriendPopupDialog()
        {
            gameScene.friendInfoDialog.Hide();
        }

        public void ShowGiftPopupDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.giftInfoDialog, Dialog.MODE_TYPE_SUB_DIALOG);
            gameScene.giftInfoDialog.Init();
        }

        public void HideGiftPopupDialog()
        {
            gameScene.giftInfoDialog.Hide();
        }
        public void ShowCarouselPopupDialog()
        {
            // Skipped while the carousel is open. Queue-first puts it at the list front, ahead of
            // dialogs already waiting.
            if (!gameScene.carouselDialog.IsOpen)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.carouselDialog, Dialog.MODE_TYPE_QUEUE_FIRST);
                gameScene.carouselDialog.Init();
            }
        }

        public void HideCarouselPopupDialog()
        {
            gameScene.carouselDialog.Hide();
        }

        public void ShowGiftDialog(IList<GiftData> listData)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.giftDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
            gameScene.giftDialogScript.InitGiftDialog(listData);
        }

        public void HideGiftDialog()
        {
            gameScene.giftDialogScript.Hide();
        }

        public void ShowProducerItemDialog(ProducerItem item)
        {
            // Do nothing
        }

        public void HideProducerItemDialog()
        {
            gameScene.producerItemDialog.Hide();
        }

        public void ShowBuyFeatherDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.buyFeathersDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowGoalsDialog()
        {
            GoalManager.getInstance().StopGoalIconAnimation();
            DialogQueueManager.instance.PrepareDialog(gameScene.goalsDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowSettingsDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.settingsDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowFoodDeliveryDialog()
        {
            // Does nothing until both the food delivery instance and its contract data exist.
            if (FoodDelivery.instance != null && FoodDelivery.instance.userFoodContractData != null)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.foodDeliveryDialog, Dialog.MODE_TYPE_FORCE_SHOW);
                gameScene.foodDeliveryDialog.Init();
            }
        }

        public void OpenShopAndScrollToCurrentPack(string packId)
        {
            // The scroll runs after ShowShopDialog so the shop is already open. ShowShopDialog
            // does nothing when the shop script is missing.
            ShowShopDialog();
            GameScene.instance.ShopDialogScript.ScrollToCurrentPack(packId);
        }

        public void ShowShopDialog()
        {
            if (gameScene.ShopDialogScript != null)
            {
                // The shop click sound plays only when the shop exists.
                SoundManager.getInstance().playSound(SoundManager.getInstance().GetRandomSoundNameByKey(SoundManager.CLICK_SHOP), gameScene.clickSoundSource);
    
                DialogQueueManager.instance.PrepareDialog(gameScene.ShopDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
            }
        }

        /// <summary>
        /// The shop with its diamond packages open over it.
        /// </summary>
        public void OpenShopDiamondCategory()
        {
            // Both are force-shown, the feather dialog last; it opens even when ShowShopDialog
            // found no shop.
            ShowShopDialog();
            ShowBuyFeatherDialog();
        }

        public void ShowAlmanacDialog(OfferData offerData = null)
        {
            if (gameScene.almanacDialog != null)
            {
                gameScene.almanacDialog.Init(offerData);
                DialogQueueManager.instance.PrepareDialog(gameScene.almanacDialog, Dialog.MODE_TYPE_FORCE_SHOW);
            }
        }

        public void ShowFriendsDialog(bool showProfileTab = true, string name = "")
        {
            // Without a saved name, the rename-user dialog is queued instead and no tab is
            // selected.
            if (PreferenceManager.getInstance().HasName())
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.friendsDialogScript, Dialog.MODE_TYPE_QUEUE_LAST);
                // The tab is chosen now, even if the queued dialog opens later; name only reaches
                // the community tab.
                if (showProfileTab)
                {
                    gameScene.friendsDialogScript.ProfileTabSelected();
                }
                else
                {
                    gameScene.friendsDialogScript.CommunityTabSelected(name);
                }
            }
            else
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.renameUserScript, Dialog.MODE_TYPE_QUEUE_LAST);
            }
        }

        public void HideFriendsDialog()
        {
            gameScene.friendsDialogScript.Hide();
        }

        public void ShowCageDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.cagesDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowCageSwitchDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.cagesSwitchDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowHelpDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.helpDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowPackDialog(List<RewardData> rewardList, string dialogTypeMode)
        {
            // An empty list shows nothing. The caller picks the mode, and the rewards travel with
            // the dialog so the queue manager can grant or store them.
            if (rewardList.Count > 0)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.packDialog, dialogTypeMode, rewardList);
            }
        }

        public void ShowCardDialog(List<RewardData> rewardList, string dialogTypeMode, string dialogTitle = "")
        {
            if (rewardList.Count > 0)
            {
                // The title is always set, to the empty string when none is given.
                gameScene.cardDialog.SetTitle(dialogTitle);
                DialogQueueManager.instance.PrepareDialog(gameScene.cardDialog, dialogTypeMode, rewardList);
            }
        }

        public void ShowBreedCompleteDialog(Nest nest)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.breedCompletedScript, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowAllCleanDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.allCleanDialogScript, Dialog.MODE_TYPE_QUEUE_LAST);
        }

        public void ShowQuestCompleteDialog(QuestData questData, bool isDailyQuest)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.questCompleteDialogScript, Dialog.MODE_TYPE_QUEUE_LAST);
            // Queued last, but InitQuestName runs now.
            gameScene.questCompleteDialogScript.InitQuestName(questData, isDailyQuest);
        }

        public void ShowGoalCompleteDialog(GoalData goalData)
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.goalCompleteDialogScript, Dialog.MODE_TYPE_QUEUE_LAST);
            gameScene.goalCompleteDialogScript.InitImageLoad(goalData);
        }

        public void ShowItemBuyConfirmDialog(ShopItemData shopItemData, Texture image)
        {
            GameScene.instance.itemBuyDialogScript.buyLabel.text = StringsConstants.buy;
            // Sub-dialog mode, so closing it does not release the queue.
            DialogQueueManager.instance.PrepareDialog(GameScene.instance.itemBuyDialogScript, Dialog.MODE_TYPE_SUB_DIALOG);
            GameScene.instance.itemBuyDialogScript.InitItemBuy(shopItemData, image);
        }

        public void ShowQuestsStoryDialog(bool isQuestTab)
        {
            // Nothing happens until shop data is ready, and nothing happens in breed mode.
            if (ShopDataManager.IsInitialized && !GameModeManager.instance.IsBreedMode())
            {
                // The quest button icon stops animating only while there is an unfinished story
                // quest.
                if (GameScene.instance.questsBtn != null)
                {
                    QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();
                    if (questData != null && !questData.isQuestCompleted)
                    {
                        GameScene.instance.questsBtn.GetComponent<QuestButton>().StopIconAnimation();
                    }
                }
               

                // Always force-show; only the last branch below uses it.
                string dialogType = Dialog.MODE_TYPE_FORCE_SHOW;

                // At most one branch runs, checked in this order, and only the last opens the
                // quest dialog. Example: in tutorial mode at level 6, with coin at least the oven
                // upgrade price and contract level 1, only the oven tutorial event fires.
                if (InputController.instance.isTutorialMode && DataManager.GetInstanse().userData.level >= 5 && DataManager.GetInstanse().userData.coin >= FoodDelivery.instance.GetUpGradePrice() && FoodDelivery.instance.currentContractData.level == 1)
                {
                    EventManager.TriggerEvent(TutorialManager.USER_LEVEL_FOR_OVEN);
                }
                else if (InputController.instance.isTutorialMode && QuestsManager.GetInstance().currentStoryQuestIndex >= 5 && !PreferenceManager.getInstance().IsTutorialFirstQuestFail())
                {
                    // The flag is set before the event fires, so the quest-fail tutorial runs only
                    // once.
                    PreferenceManager.getInstance().SetTutorialFirstQuestFail(true);
                    EventManager.TriggerEvent(TutorialManager.QUEST_FAIL);
                }
                else if (isQuestTab && QuestsManager.GetInstance().currentStoryQuestIndex == 0 && QuestsManager.GetInstance().userAllChapterStoryQuests.ContainsKey(QuestsManager.GetInstance().currentChapter) && PreferenceManager.getInstance().MusteShowPrologeDialog())
                {
                    // For the quest tab at story index 0, the prologue replaces the quest dialog
                    // when the current chapter has quests and the preference asks for it.
                    GetInstance().ShowPrologueDialog();
                }
                else if (gameScene.questStoryDialog != null)
                {
                    List<BirdData> listAllBirds = DataManager.GetInstanse().GetAllDogs();
                    // Filled with every dog before the dialog is shown.
                    gameScene.questStoryDialog.Init(listAllBirds);
                    DialogQueueManager.instance.PrepareDialog(gameScene.questStoryDialog, dialogType);
                }
            }
        }

        public void ShowPrologueDialog()
        {
            if (gameScene.prologueDialog != null)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.prologueDialog, Dialog.MODE_TYPE_FORCE_SHOW);
            }
        }

        public void ShowRewardDialog(Dialog rewardDialog, string dialogTypeMode, List<RewardData> rewards, bool giveRewards)
        {
            // giveRewards is passed through. The queue manager grants at once only when the
            // dialog's instantlyGiveReward is also set; otherwise it stores the rewards at the
            // queue front.
            if (rewards.Count > 0)
            {
                DialogQueueManager.instance.PrepareDialog(rewardDialog, dialogTypeMode, rewards, giveRewards);
            }
        }
        public void ShowSelectAvatarDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.avatarSelectDialog, Dialog.MODE_TYPE_SUB_DIALOG);
            // Sub-dialog; the avatar list is read at the moment it opens.
            gameScene.avatarSelectDialog.InitAvatarSelectDialog(util.Util.getUserAvialableAvatars());
        }

        public void ShowRoomUpgradeDialog(CageLevelData cageLevelData)
        {
            gameScene.roomUpgradeDialog.Init(cageLevelData);
            DialogQueueManager.instance.PrepareDialog(gameScene.roomUpgradeDialog, Dialog.MODE_TYPE_FORCE_SHOW);
        }

        public void ShowSpecialOfferDialog()
        {
            // Opens only after both chest data and shop data are loaded.
            if (ChestManager.DATA_INITED && ShopDataManager.DATA_INITED)
            {
                DialogQueueManager.instance.PrepareDialog(gameScene.specialBundlesDialogScript, Dialog.MODE_TYPE_FORCE_SHOW);
            }
        }

        public void ShowInviteFriendsDialog()
        {
            DialogQueueManager.instance.PrepareDialog(gameScene.facebookInviteDialog, Dialog.MODE_TYPE_QUEUE_LAST);
        }

        public void ShowFirstDialogsInGame()
        {
            // A string comparison: any stored value other than "0" leads to GiveDailyReward.
            // Nothing here opens a dialog directly.
            if (DataManager.GetInstanse().userData.lastClaimedRewardDay != "0")
            {
                DataManager.GetInstanse().GiveDailyReward();
            }
        }
    }
}
