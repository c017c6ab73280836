/*
 * Runs a three-tab dialog for story quests, daily quests and breeding. In each tab the player
 * picks dogs from a grid sorted by training points and sees success odds, rewards, timers and
 * speed-up prices. Init fills the dog grid and builds the story tab. The tab buttons then rebuild
 * their own tab: they hide the other containers and swap a mode-specific behaviour component onto
 * every dog item, which also sets CurrentMode. Selections live in two places: the managers'
 * selected-dog lists, and this dialog's slot lists plus requirement-to-user-id maps. The start
 * handlers combine both into QuestBirdData entries. Start, claim and speed-up handlers act through
 * manager singletons and then hide the dialog.
 */
using UnityEngine;
using System.Collections;
using loader;
using util;
using manager;
using System.Collections.Generic;
using DG.Tweening;
using data;
using System;

/// <summary>
/// Show, Hide and Update call the base Dialog version before doing their own work, so base
/// behaviour always runs first.
/// </summary>
public class QuestStoryDialog : Dialog {

    /// <summary>
    /// Selects which tab's rules apply to the dog grid. Each value pairs with one component that
    /// AddComponentToDogItem attaches to every dog item: QuestStoryDogItem, QuestBreedItem or
    /// DailyQuestItem.
    /// </summary>
    public enum QuestMode
    {
        breed,
        story_quest,
        daily_story_quest
    }

    /// <summary>
    /// Written by the three Init*Tab methods and by AddComponentToDogItem. AddComponentToDogItem
    /// assigns it only inside its per-item loop, so with an empty dog list the mode keeps whatever
    /// value it held before.
    /// </summary>
    public QuestMode CurrentMode { get; set; }

    //Script variables
    public List<QuestStorySelectedItem> selectedQuestItemsList = new List<QuestStorySelectedItem>();
    /// <summary>
    /// Slot views for the daily quest's requirements, appended in requirement order by
    /// CreateSelectedDailyDogtem, so index i is the slot for requirement i. The story list above
    /// follows the same rule. ResetAllDailyData and ResetAllData clear them before each rebuild.
    /// </summary>
    public List<QuestStorySelectedItem> selectedDailyQuestItemsList = new List<QuestStorySelectedItem>();
    /// <summary>
    /// One entry per dog in the sorted list, appended by CreateQuestStoryItem. The mode, collider
    /// and toggle loops below skip null entries.
    /// </summary>
    public List<QuestStoryItem> dogItemsList = new List<QuestStoryItem>();
    /// <summary>
    /// Next-quest preview items, appended by CreateNextQuestItem.
    /// </summary>
    public List<NextQuestItem> nextQuestItemList = new List<NextQuestItem>();
    /// <summary>
    /// Story reward items, appended by CreateSuccessRewardItem. The daily list below is filled the
    /// same way by CreateDailySuccessRewardItem.
    /// </summary>
    public List<QuestReward> successRewardItemList = new List<QuestReward>();
    public List<QuestReward> dailySuccessRewardItemList = new List<QuestReward>();
    /// <summary>
    /// Maps a story requirement index to the userBirdId chosen for it; the indexer write in
    /// SelectDogForStoryQuest replaces any earlier dog for that index. StartStoryQuest scans it in
    /// reverse: with {0:"17", 1:"42"}, the dog whose userBirdId is "42" is sent as requirement 1.
    /// </summary>
    public Dictionary<int, string> selectedDogsByRequarment = new Dictionary<int, string>();
    /// <summary>
    /// Daily counterpart of the map above, written by SelectDogForDailyQuest and read by
    /// DailyStartButton and StartDailyQuest.
    /// </summary>
    public Dictionary<int, string> selectedDailyDogsByRequarment = new Dictionary<int, string>();
    
    /// <summary>
    /// Used by Init to order the dog grid by descending trainPoint.
    /// </summary>
    private QuestDogItemComparator questDogItemComparator = new QuestDogItemComparator();


    /// <summary>
    /// Tab bubbles grow from zero scale to full scale over 0.2 seconds the first time each tab's
    /// bubble is shown. After that the Setup*BubbleResources methods snap them straight to
    /// endScale.
    /// </summary>
    Vector3 startScale = new Vector3(0, 0, 0);
    Vector3 endScale = new Vector3(1, 1, 1);
    float time = 0.2F;

    /// <summary>
    /// Update compares these against the tags of raycast hits. Colliders inside the two popups must
    /// carry these tags, or any click on them closes the popup.
    /// </summary>
    private static readonly string NEXT_QUEST_TAG = "NextQuestContainer";
    private static readonly string BREED_HINT_TAG = "BreedHintContainer";

    //unity inspector variables
    public GameObject questFreeStartContainer;
    /// <summary>
    /// Paired with questFreeStartContainer. ShowQuestCanStartView activates exactly one of the two,
    /// based on the quest price.
    /// </summary>
    public GameObject questPaidStartContainer;
    public UILabel freeStartLabel;
    public UILabel questReadyLabel;
    public UILabel dailyQuestReadyLabel;

    /// <summary>
    /// The five rarity colours are applied to breedGeneText by SetBreedGeneTextAndImage according
    /// to the gene id.
    /// </summary>
    public Color commonColor;

    public Color uncommonColor;

    public Color epicColor;

    public Color legendaryColor;

    public Color rareColor;

    /// <summary>
    /// Shown only when the matching tab is unlocked by level (see InitDailyQuestTabState and
    /// InitBreedTabState).
    /// </summary>
    public UISprite dailyTabCheckmark;
    public UISprite breedTabCheckmark;

    /// <summary>
    /// The active tab's chapter label is tinted whiteColor and the other two are tinted brownColor;
    /// each Init*Tab sets all three labels.
    /// </summary>
    public Color whiteColor;
    public Color brownColor;

    /// <summary>
    /// Receives the character image in ImgDownloadComplete. Hide sets its texture back to null.
    /// </summary>
    public UITexture guide;
    public UISprite breedresultContainer;
    public UISprite breedFirstGeneImage;
    public UISprite breedSecondGeneImage;
    public UISprite breedFinalGeneImage;

    public UISprite topBubble;
    public GameObject guideBubble;
    public UILabel speedUpLabel;
    public GameObject speedupPriceBg;

    public UILabel freeSpeedUpLabel;

    public UILabel title;
    public GameObject breedHintContainer;
    public UILabel youWillSpinLabel;
    public UILabel breedHintTitleLabel;
    public UILabel bubbleToptext;
    public UILabel bubbleTopBreedText;
    public UILabel bubbleTopDailytext;
    public GameObject returnContainer;
    public GameObject returnContainerDaily;
    public UILabel returnIntext;
    /// <summary>
    /// These four fields form the "all daily quests finished" panel. It is shown with a countdown
    /// and a speed-up button when GetDailyQuestData returns null.
    /// </summary>
    public UILabel dailyQuestRemainingTimeText;
    public UILabel dailyQuestRemainingTimeTitle;
    public UILabel dailyQuestRemainingTime;
    public GameObject dailyQuestRemainingTimeContainer;
    public UILabel returnTimeText;
    public UILabel returnTimeTextRight;
    public UISprite returnTimeTextRightBg;
    public UILabel returnIntextDaily;
    public UILabel returnTimeTextDaily;
    public UILabel returnTimeTextDailyRight;
    public UISprite returnTimeTextDailyRightBg;
    /// <summary>
    /// StartStoryQuest checks this label's text for emptiness as part of its early-quest gate, so
    /// it matters beyond display.
    /// </summary>
    public UILabel sliderValue;
    public UILabel dailySliderValue;
    public UILabel startText;
    public UILabel dailyStartText;
    public UILabel questClaimButtonText;
    public UILabel dailyQuestClaimButtonText;
    public UILabel breedClaimButtonText;
    public UILabel questStartValue;
    public UILabel dailyQuestStartValue;
    public UILabel breedStartText;
    public UILabel successChanceText;
    public UILabel dailySuccessChanceText;
    public UILabel breedSpeedupLabel;
    public UILabel breedSpeedupPriceLabel;
    public UILabel rewardText;
    public UILabel dailyrewardText;

    public UIButton startBtn;
    public UIButton breedHintButton;
    public UIButton breedSpeedupButton;
    public UIButton closeBreedHintButton;
    public UIButton dailyStartBtn;
    public UIButton dailyClaimBtn;
    public UIButton breedStartBtn;
    public UIButton breedClaimBtn;
    public UIButton claimBtn;
    public UIButton questTabBtn;
    public UIButton dailyQuestTabBtn;
    public UIButton breedTabBtn;

    public UIToggle questTabToggleBtn;
    public UIToggle questDailyTabToggleBtn;
    public UIToggle breedTabToggleBtn;

    public UISlider successChanceSlider;
    public UISlider dailySuccessChanceSlider;

    public GameObject questGridView;
    public GameObject successGridView;
    public GameObject dailySuccessGridView;

    public GameObject successRewardPrefab;
    public GameObject itemPrefab;

    public UIGrid selectedQuestDogsGrid;
    public UIGrid selectedDailyQuestDogsGrid;

    public UIGrid selectedBreedItemsGrid;

    public GameObject selectedDogPrefab;


    public UILabel dailyQuestChapterLabel;
    public UILabel questChapterLabel;
    public UILabel questChapterValue;
    public UILabel dailyQuestChapterValue;
    public UILabel breedChapterLabel;
    public UILabel breedChapterValue;
    /// <summary>
    /// Running counter appended to next-quest item names. It is incremented per item and never
    /// reset, so names stay distinct across rebuilds.
    /// </summary>
    private int itemIndex;

    //breed elements
    public GameObject breedContainer;
    //quest elements
    public GameObject questContainer;
    //daily quest elements
    public GameObject dailyQquestContainer;
    public UILabel breedResultText;
    public UILabel breedPointsText;
    public UILabel breedGeneText;
    public UISprite breedGeneImage;
    public UILabel breedMoreText;
    /// <summary>
    /// The two fixed breed slots. SelectDogForBreed fills the left slot first and the right slot
    /// second; ShowBreedSelectedViewIfDogsBreeding fills both from the manager when a pair is
    /// breeding.
    /// </summary>
    public QuestStorySelectedItem selectedBreedLeft;
    public QuestStorySelectedItem selectedBreedRight;
    public UISprite questTabDoneIcon;
    public UISprite dailyQuestTabDoneIcon;
    public UISprite breedTabDoneIcon;
    public UILabel questTabTimerLabel;
    public UIButton diamondBtn;
    public UILabel coinLabel;
    public UILabel diamondLabel;

    //success container
    public GameObject successRateContainer;

    //next quest container
    public GameObject nextQuestContainer;
    public UILabel nextQuestLabel;
    public UILabel nextQuestBtnLabel;
    public UIButton nextQuestCloseBtn;
    public UIButton nextQuestOpenBtn;
    public GameObject nextQuestGridView;
    public GameObject nextQuestItemPrefab;

    public UILabel nextBreedLabel;
    public UISprite nextBreedLabelBg;

    /// <summary>
    /// Its text is set by InitBreedTimeState from the first selected breed dog's breedTime.
    /// </summary>
    public UILabel breedProgressTimerLabel;

    public UISprite breedProgressTimerLabelBg;

    public UISprite questShadow;
    public UISprite dailyQuestShadow;

    public UISprite questTabNewIcon;
    public UISprite dailyQuestTabNewIcon;
    public UISprite breedTabNewIcon;
    public UILabel questTabNewIconLabel;
    public UILabel dailyQuestTabNewIconLabel;
    public UILabel breedTabNewIconLabel;

    /// <summary>
    /// Per-instance flags that make each tab's bubble animate and type its text only on the first
    /// visit. On later visits Setup*BubbleResources shows the bubble at full scale and removes the
    /// typewriter.
    /// </summary>
    private bool isQuestTabOpened = false;
    private bool isDailyQuestTabOpened = false;
    private bool isBreedTabOpened = false;

    public UISprite questTabBubble;
    public UISprite dailyQuestTabBubble;
    public UISprite breedTabBubble;

    // needed for action animation. When user clicks on dog in quest story dialog,
    // then this selected bird id is saved here and when new dog is loaded with this bird id, quest is started.
    public static string selectedUserBirdId = string.Empty;

    //breeding dog list
    private List<BirdData> dogDataList;

    /// <summary>
    /// Shown instead of the dog grid when GetStoryQuestData returns null (see InitQuestTab).
    /// </summary>
    public GameObject emptyQuestContainer;
    public UILabel questComingSoonLabel;
    public UILabel finishedAllQuestLabel;

    /// <summary>
    /// Always returns the reward dialog sound; the setter discards assigned values, so the sound
    /// cannot be overridden.
    /// </summary>
    public override string openDialogSoundName
    {
        get
        {
            return SoundManager.REWARD_DIALOG_SOUND;
        }
        set { }
    }

    // Bottom bg
    public GameObject dogsBottomBg;

    /// <summary>
    /// Breed cooldown speed-up controls, priced per nest in InitBreedTab.
    /// </summary>
    public UILabel breedCoolDownSpeedUpLbl;
    public UILabel breedCoolDownSpeedUpPriceLbl;
    public UILabel breedCoolDownFreeSpeedUpLbl;
    public UIButton breedCoolDownSpeedUpBtn;

    /// <summary>
    /// Story quest speed-up controls, priced in SetTimerLabel from the remaining seconds.
    /// </summary>
    public UILabel storyQuestSpeedUpLbl;
    public UILabel storyQuestSpeedUpPriceLbl;
    public UILabel storyQuestFreeSpeedUpLbl;
    public UIButton storyQuestSpeedUpBtn;

    /// <summary>
    /// Daily "next quests" speed-up controls, priced in SetDailyQuestRemaningTimer.
    /// </summary>
    public UILabel dailyQuestRemainingSpeedUpLbl;
    public UILabel dailyQuestRemainingSpeedUpPriceLbl;
    public UILabel dailyQuestRemainingFreeSpeedUpLbl;
    public UIButton dailyQuestRemainingSpeedUpBtn;

    /// <summary>
    /// Unity calls Start once per component lifetime, so each click handler is registered only
    /// once, however many times the dialog is shown. The static label texts are also set only here.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(breedStartBtn.onClick, new EventDelegate.Callback(StartBreed));
        EventDelegate.Add(startBtn.onClick, new EventDelegate.Callback(StartStoryQuest));
        EventDelegate.Add(dailyStartBtn.onClick, new EventDelegate.Callback(DailyStartButton));
        EventDelegate.Add(dailyClaimBtn.onClick, new EventDelegate.Callback(DailyClaimButton));
        EventDelegate.Add(breedSpeedupButton.onClick, new EventDelegate.Callback(BreedSpeedup));
        EventDelegate.Add(breedCoolDownSpeedUpBtn.onClick, new EventDelegate.Callback(BreedCoolDownSpeedUp));
        EventDelegate.Add(storyQuestSpeedUpBtn.onClick, new EventDelegate.Callback(StoryQuestSpeedUp));
        EventDelegate.Add(dailyQuestRemainingSpeedUpBtn.onClick, new EventDelegate.Callback(DailyQuestRemainingSpeedUp));
        EventDelegate.Add(breedClaimBtn.onClick, new EventDelegate.Callback(ClaimBreed));
        EventDelegate.Add(claimBtn.onClick, new EventDelegate.Callback(ClaimQuest));
        EventDelegate.Add(questTabBtn.onClick, new EventDelegate.Callback(InitQuestTab));
        EventDelegate.Add(dailyQuestTabBtn.onClick, new EventDelegate.Callback(InitDailyQuestTab));
        EventDelegate.Add(breedTabBtn.onClick, new EventDelegate.Callback(InitBreedTab));
        EventDelegate.Add(breedHintButton.onClick, new EventDelegate.Callback(ShowBreedHintContainer));
        EventDelegate.Add(closeBreedHintButton.onClick, new EventDelegate.Callback(HideBreedHintContainer));
        EventDelegate.Add(diamondBtn.onClick, new EventDelegate.Callback(OpenDiamondDialog));
        EventDelegate.Add(nextQuestOpenBtn.onClick, new EventDelegate.Callback(ShowNextQuestContainer));
        EventDelegate.Add(nextQuestCloseBtn.onClick, new EventDelegate.Callback(HideNextQuestContainer));
        finishedAllQuestLabel.text = StringsConstants.finished_all_quests;
        questComingSoonLabel.text = StringsConstants.new_quests_are_coming_soon;
        nextQuestLabel.text = StringsConstants.next_quest;
        nextQuestBtnLabel.text = StringsConstants.next_quest;
        questClaimButtonText.text = StringsConstants.claim;
        breedClaimButtonText.text = StringsConstants.spin_the_wheel;
        youWillSpinLabel.text = StringsConstants.you_will_spin;
        dailyQuestClaimButtonText.text = StringsConstants.claim;
        breedSpeedupLabel.text = StringsConstants.speedup;
        breedCoolDownSpeedUpLbl.text = StringsConstants.speedup;
        breedCoolDownFreeSpeedUpLbl.text = StringsConstants.free_speedup;
        storyQuestSpeedUpLbl.text = StringsConstants.speedup;
        storyQuestFreeSpeedUpLbl.text = StringsConstants.free_speedup;
        dailyQuestRemainingSpeedUpLbl.text = StringsConstants.speedup;
        dailyQuestRemainingFreeSpeedUpLbl.text = StringsConstants.free_speedup;
        breedHintTitleLabel.text = StringsConstants.hint;
        bubbleTopBreedText.text = StringsConstants.love_story_title;
        bubbleTopDailytext.text = StringsConstants.daily_quest_title;
        questReadyLabel.text = StringsConstants.ready;
        dailyQuestReadyLabel.text = StringsConstants.ready;
        dailyQuestRemainingTimeTitle.text = StringsConstants.finished_all_daily_quests;
        dailyQuestRemainingTimeText.text = StringsConstants.new_quests_available_in;
        freeStartLabel.text = StringsConstants.free_start;
        questTabNewIconLabel.text = StringsConstants.exclamation_sign;
        dailyQuestTabNewIconLabel.text = StringsConstants.exclamation_sign;
        breedTabNewIconLabel.text = StringsConstants.exclamation_sign;
    }

    /// <summary>
    /// Closes the next-quest and breed-hint popups when a left click lands outside them. Clicking
    /// inside a popup keeps it open because its tagged collider is among the hits.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // Runs only in the frame the button goes down, not while it is held.
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Input.mousePosition;

            Ray rayToMousePosition = InputController.instance.uiCamera.ScreenPointToRay(mousePos);

            // RaycastAll collects every collider on the ray, so a tagged popup collider counts
            // even when other colliders lie in front of it.
            RaycastHit[] hits = Physics.RaycastAll(rayToMousePosition);

            bool nextQuestColliderClicked = false;
            bool breedHintColliderClicked = false;
            // Both flags are set independently, so a single outside click can close both popups in
            // the same frame.
            for (int i = 0; i < hits.Length; i++)
            {
                Collider myCollider = hits[i].collider;
                if (myCollider.tag == NEXT_QUEST_TAG)
                {
                    // Collider hit is nextQuestContainer, so not hide this container here
                    nextQuestColliderClicked = true;
                }
                if (myCollider.tag == BREED_HINT_TAG)
                {
                    // Collider hit is breedHintContainer, so not hide this container here
                    breedHintColliderClicked = true;
                }
            }

            // The activeSelf check keeps HideNextQuestContainer from running for a popup that is
            // already closed.
            if (!nextQuestColliderClicked && nextQuestContainer.activeSelf)
            {
                HideNextQuestContainer();
            }

            if (!breedHintColliderClicked && breedHintContainer.activeSelf)
            {
                HideBreedHintContainer();
            }

        }

    }

    /// <summary>
    /// Pulses the claim button only up to a configured player level. With buttonsAnimationMaxLevel
    /// 10, a level-10 player gets the pulse and a level-11 player does not. The Stop methods
    /// disable the tween without any level check.
    /// </summary>
    public void StartStoryClaimBtnAnimation()
    {
        if (DataManager.GetInstanse().userData.level <= DataManager.GetInstanse().userData.configData.buttonsAnimationMaxLevel)
        {
            claimBtn.GetComponent<TweenScale>().enabled = true;
        }
    }

    public void StopStoryClaimBtnIconAnimation()
    {
        claimBtn.GetComponent<TweenScale>().enabled = false;
    }

    public void StartDailyClaimBtnAnimation()
    {
        if (DataManager.GetInstanse().userData.level <= DataManager.GetInstanse().userData.configData.buttonsAnimationMaxLevel)
        {
            dailyClaimBtn.GetComponent<TweenScale>().enabled = true;
        }
    }

    public void StopDailyClaimBtnIconAnimation()
    {
        dailyClaimBtn.GetComponent<TweenScale>().enabled = false;
    }

    /// <summary>
    /// Unlike the story and daily versions, the breed "new" icon is shown only once breeding is
    /// unlocked for the player's level; below that level the call does nothing.
    /// </summary>
    public void ShowBreedTabNewIcon()
    {
        if (DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.breedUnlockLevel)
        {
            breedTabNewIcon.gameObject.SetActive(true);
            Util.PunchScaleGO(breedTabNewIconLabel.gameObject);
        }
    }

    public void HideBreedTabNewIcon()
    {
        breedTabNewIcon.gameObject.SetActive(false);
    }

    public void ShowDailyQuestTabNewIcon()
    {
        dailyQuestTabNewIcon.gameObject.SetActive(true);
        Util.PunchScaleGO(dailyQuestTabNewIconLabel.gameObject);
    }

    public void HideDailyQuestTabNewIcon()
    {
        dailyQuestTabNewIcon.gameObject.SetActive(false);
    }

    public void ShowQuestTabNewIcon()
    {
        questTabNewIcon.gameObject.SetActive(true);
        Util.PunchScaleGO(questTabNewIconLabel.gameObject);
    }

    public void HideQuestTabNewIcon()
    {
        questTabNewIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// ClaimBreed and BreedSpeedup hand the work to QuestsBreedManager and then close the dialog.
    /// </summary>
    public void ClaimBreed()
    {
        QuestsBreedManager.GetInstance().ClaimBreed();
        Hide();
    }

    public void BreedSpeedup()
    {
        QuestsBreedManager.GetInstance().SpeedUpBreedClick();
        Hide();
    }

    /// <summary>
    /// Cooldown speed-up is handled by the nest properties dialog script reached through GameScene,
    /// not by the breed manager.
    /// </summary>
    public void BreedCoolDownSpeedUp()
    {
        GameScene.instance.nestPropetiesDialogScript.SpeedUpCoolDownClick();
        Hide();
    }

    /// <summary>
    /// Spends feathers to finish the running story quest at once. The price comes from the
    /// remaining seconds. With enough feathers, the cost is applied, the remaining time is zeroed,
    /// the ready view is shown, then sync and analytics run. Otherwise the buy-feather dialog
    /// opens. A remaining time of zero or less does nothing.
    /// </summary>
    public void StoryQuestSpeedUp()
    {
        long timeRemaining = QuestsManager.GetInstance().GetStoryQuestData().TimeRemaining;

        if (timeRemaining > 0)
        {
            int diaomndPrice = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(timeRemaining);
            if (DataManager.GetInstanse().userData.feather >= diaomndPrice)
            {
                // The price is passed negated so the action deducts it; a price of 30 becomes -30.
                ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_STORY_QUEST_CLAIM, -diaomndPrice, false);
                // TimeRemaining is zeroed locally before ShowQuestReadyView, so later
                // SetTimerLabel calls take the zero branch.
                QuestsManager.GetInstance().GetStoryQuestData().TimeRemaining = 0;
                ShowQuestReadyView();
                GameScene.instance.callSyncCage();

                AnalyticsManager.instance.LogSpeedUpEvent(AnalyticsManager.EVENT_STORY_QUEST_SPEED_UP, diaomndPrice, timeRemaining);
            }
            else
            {
                manager.DialogManager.GetInstance().ShowBuyFeatherDialog();  //show buy cristal dialog
            }
        }
    }

    /// <summary>
    /// Spends feathers to skip the wait for new daily quests. Unlike the story version, the view is
    /// not updated at once: the daily tab is rebuilt in the GetUserQuests callback.
    /// </summary>
    public void DailyQuestRemainingSpeedUp()
    {
        long timeRemaining = QuestsManager.GetInstance().dailyQuestRemainingTime;

        if (timeRemaining > 0)
        {
            int diaomndPrice = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(timeRemaining);
            if (DataManager.GetInstanse().userData.feather >= diaomndPrice)
            {
                // The loading screen stays up from here until the GetUserQuests callback rebuilds
                // the daily tab and hides it.
                DialogManager.GetInstance().ShowLoadingScreen();
                ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_DAILY_QUEST_REMAINING_CLAIM, -diaomndPrice, false);
                GameScene.instance.callSyncCage();

                AnalyticsManager.instance.LogSpeedUpEvent(AnalyticsManager.EVENT_DAILY_QUEST_REMAINING_SPEED_UP, diaomndPrice, timeRemaining);

                //Need to get new quest from server, because its contains new quest description and new values
                QuestsManager.GetInstance().GetUserQuests(() =>
                {
                    ShowDailyQuestCanStartView();
                    InitDailyQuestTab();

                    manager.DialogManager.GetInstance().HideLoadingScreen();
                });
            }
            else
            {
                manager.DialogManager.GetInstance().ShowBuyFeatherDialog();  //show buy cristal dialog
            }
        }
    }

    /// <summary>
    /// Rebuilds the daily tab in the "can start" state; the same pair of calls runs in the speed-up
    /// callback above.
    /// </summary>
    public void UpdateDailyQuestsView()
    {
        ShowDailyQuestCanStartView();
        InitDailyQuestTab();
    }

    public void ShowBreedSpeedupButton()
    {
        breedSpeedupButton.gameObject.SetActive(true);
    }

    public void HideBreedSpeedupButton()
    {
        breedSpeedupButton.gameObject.SetActive(false);
    }

    public void ShowBreedHintContainer()
    {
        breedHintContainer.SetActive(true);
    }

    public void HideBreedHintContainer()
    {
        breedHintContainer.SetActive(false);
    }

    /// <summary>
    /// Starts the daily quest. Coins are checked before the selection count, the reverse of
    /// StartStoryQuest. Example: price 100 and 80 coins shows the out-of-coins toast; enough coins
    /// but 1 of 2 dogs chosen shows the out-of-limit toast.
    /// </summary>
    public void DailyStartButton()
    {
        QuestData questData = QuestsManager.GetInstance().GetDailyQuestData();

        if (DataManager.GetInstanse().userData.coin < questData.questPrice)
        {
            Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
        }
        else
        {
            // The manager's daily selection is the source of dogs; this dialog's map only supplies
            // each dog's requirement index.
            List<BirdData> dogDataList = QuestsManager.GetInstance().dailySelectedDogs;
            if (dogDataList.Count == questData.questInputRequirments.Count)  //all of dog required for quest is selected
            {
                QuestData.QuestBirdData questBirdData = null;
                for (int i = 0; i < dogDataList.Count; i++)
                {
                    // Stays -1 when no map entry holds this dog's userBirdId.
                    int requirmentNumber = -1;
                    dogDataList[i].inDailyQuest = true;
                    foreach (KeyValuePair<int, string> keyValuePair in selectedDailyDogsByRequarment)
                    {
                        if (dogDataList[i].userBirdId.Equals(keyValuePair.Value))
                        {
                            requirmentNumber = keyValuePair.Key;
                            break;
                        }
                    }
                    // Both ids are stored as strings and parsed here; int.Parse throws
                    // FormatException for text that is not an integer.
                    questBirdData = new QuestData.QuestBirdData(
                        int.Parse(dogDataList[i].userBirdId), int.Parse(dogDataList[i].birdId),
                        dogDataList[i].name, dogDataList[i].rarityID, dogDataList[i].tokenId, requirmentNumber);
                    // Each entry is appended to the quest's existing questDog list.
                    questData.questDog.Add(questBirdData);
                }
                // The stored success percentage is the one last computed by
                // SetDailySuccessProcent.
                questData.successProcent = QuestsManager.GetInstance().dailySuccessProcent;
                ShowQuestStartedView();
                QuestsManager.GetInstance().StartDailyQuest(questData, selectedDailyDogsByRequarment);
                Hide();
            }
            else
            {
                Util.ShowToastMassage(StringsConstants.out_off_limit, Color.white, UtilConstants.TOAST_TIME);
            }
        }
    }

    /// <summary>
    /// The pulse is stopped before the claim so it does not keep running once the quest is claimed.
    /// </summary>
    public void DailyClaimButton()
    {
        StopDailyClaimBtnIconAnimation();
        QuestsManager.GetInstance().ClaimDailyQuest();
        Hide();
    }

    /// <summary>
    /// Rebuilds the next-quest preview. A null list hides the button that opens the preview. An
    /// empty list clears the grid but still shows the button.
    /// </summary>
    private void InitNextQuestList(IList<QuestData.QuestInputReqData> questInputRequirments)
    {
        if (questInputRequirments != null)
        {
            ClearNextQuestGridView();
            for (int i = 0; i < questInputRequirments.Count; i++)
            {
                CreateNextQuestItem(questInputRequirments[i]);
            }
            nextQuestOpenBtn.gameObject.SetActive(true);
        }
        else
        {
            nextQuestOpenBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one preview item under the next-quest grid and repositions the grid after each add.
    /// The item is tracked and renamed with the running counter so sibling names differ. Any
    /// exception is logged with its stack trace and rethrown.
    /// </summary>
    public void CreateNextQuestItem(QuestData.QuestInputReqData data)
    {
        try
        {
            NextQuestItem dailyFreeAdItem = NGUITools.AddChild(this.nextQuestGridView, nextQuestItemPrefab).GetComponent<NextQuestItem>();
            dailyFreeAdItem.Init(data);
            nextQuestGridView.GetComponent<UIGrid>().Reposition();
            nextQuestItemList.Add(dailyFreeAdItem);
            dailyFreeAdItem.name = dailyFreeAdItem.name + string.Empty + itemIndex++;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
    }

    /// <summary>
    /// The loop destroys child 0 until none remain. It relies on NGUITools.Destroy detaching the
    /// child from its parent right away, so childCount falls on every pass. The other Clear*View
    /// methods use the same loop.
    /// </summary>
    public void ClearNextQuestGridView()
    {
        while (nextQuestGridView.transform.childCount > 0)
        {
            NGUITools.Destroy(nextQuestGridView.transform.GetChild(0).gameObject);
        }
    }

    public void ShowNextQuestContainer()
    {
        nextQuestContainer.SetActive(true);
    }

    public void HideNextQuestContainer()
    {
        nextQuestContainer.SetActive(false);
    }

    /// <summary>
    /// Does nothing when payments are disabled in the config.
    /// </summary>
    public void OpenDiamondDialog()
    {
        if (!DataManager.GetInstanse().userData.configData.disablePayment)
        {
            DialogManager.GetInstance().ShowBuyFeatherDialog();
        }
    }

    public void ShowQuestTabDoneIcon()
    {
        questTabDoneIcon.gameObject.SetActive(true);
    }

    public void HideQuestTabDoneIcon()
    {
        questTabDoneIcon.gameObject.SetActive(false);
    }

    public void ShowDailyQuestTabDoneIcon()
    {
        dailyQuestTabDoneIcon.gameObject.SetActive(true);
    }

    public void HideDailyQuestTabDoneIcon()
    {
        dailyQuestTabDoneIcon.gameObject.SetActive(false);
    }

    public void ShowBreedTabDoneIcon()
    {
        breedTabDoneIcon.gameObject.SetActive(true);
    }

    public void HideBreedTabDoneIcon()
    {
        breedTabDoneIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets every dog item's point marker to the flag's state; items without a marker object are
    /// skipped.
    /// </summary>
    public void InitDogPoints(bool isShowDogPoints)
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i].dogPoint.gameObject != null)
            {
                if(isShowDogPoints)
                {
                    dogItemsList[i].dogPoint.gameObject.SetActive(true);
                }
                else
                {
                    dogItemsList[i].dogPoint.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Dog point markers are shown only in the breed tab; InitQuestTab and InitDailyQuestTab hide
    /// them.
    /// </summary>
    public void ShowDogPonts()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i].dogPoint != null)
            {
                dogItemsList[i].dogPoint.gameObject.SetActive(true);
            }
        }
    }

    public void HideDogPonts()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i].dogPoint != null)
            {
                dogItemsList[i].dogPoint.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Replaces any running typewriter on the label with a fresh one at 50 characters per second,
    /// so a 100-character description takes about two seconds to appear. The label text is assigned
    /// before the effect is added so the new effect types the new text.
    /// </summary>
    public void PlayTypewriteEffect(GameObject gameObject, string text)
    {
        UnityEngine.Object.Destroy(gameObject.GetComponent<TypewriterEffect>());

        gameObject.GetComponent<UILabel>().text = text;
        gameObject.AddComponent<TypewriterEffect>();
        gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 50;
        gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
    }

    /// <summary>
    /// Removes the typewriter, if any, so a tab visited again does not replay the typing.
    /// </summary>
    public void ResetTypeWriterEffectSettings(GameObject gameObject)
    {
        if (gameObject.GetComponent<TypewriterEffect>() != null)
        {
            UnityEngine.Object.Destroy(gameObject.GetComponent<TypewriterEffect>());
        }
    }

    public void HideEmptyQuestContainer()
    {
        emptyQuestContainer.SetActive(false);
    }

    public void ShowEmptyQuestContainer()
    {
        emptyQuestContainer.SetActive(true);
    }

    // Bottom bg
    public void HideDogsBottomBG()
    {
        dogsBottomBg.SetActive(false);
    }

    public void ShowDogsBottomBG()
    {
        dogsBottomBg.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the story tab. With a story quest, the previous slots and maps are cleared, the
    /// container and dog components are switched, slots are recreated from the requirements, the
    /// toggles are cleared and the timer, preview and success rate are updated. Without one, the
    /// empty-quest panel replaces the dog grid.
    /// </summary>
    public void InitQuestTab()
    {
        //init the state before returning any result for avoid blinks in tabs
        QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();

        ResetContainers();

        dailyQuestChapterLabel.color = brownColor;
        questChapterLabel.color = whiteColor;
        breedChapterLabel.color = brownColor;

        HideDailyQuestChaperValue();

        if (questData != null)
        {
            ShowDogsBottomBG();
            HideEmptyQuestContainer();
            EnableDogItemsColliders();
            SetupQuestBubbleResources();
            HideInfoPopups();

            // Must run before CreateSelectedDogsView, which appends to selectedQuestItemsList.
            // Without the clear, requirement indexes would point at slots whose objects
            // ClearSelectedQuestDogView has just destroyed.
            ResetAllData();
            ClearSelectedQuestDogView();
            ShowQuestContainer();
            ShowQuestChaperValue();
            CurrentMode = QuestMode.story_quest;
            guideBubble.SetActive(true);
            dailyQuestRemainingTimeContainer.SetActive(false);

            // Each requirement gets one slot. If the manager already holds selected dogs, as
            // during a running quest, they are shown in full instead of as placeholders.
            CreateSelectedDogsView(questData);

            DeselectDogs();

            // With zero time left on a started quest, SetTimerLabel switches to the ready view.
            SetTimerLabel(QuestsManager.GetInstance().GetStoryQuestData().TimeRemaining);

            // The preview is refreshed only when a next story quest exists; otherwise the previous
            // preview and its button state stay as they were.
            if (QuestsManager.GetInstance().GetNextStoryQuestData() != null)
            {
                InitNextQuestList(QuestsManager.GetInstance().GetNextStoryQuestData().questInputRequirments);
            }

            HideDogPonts();

            SetSuccessProcent();

        }
        else
        {
            HideDogsBottomBG();
            ShowEmptyQuestContainer();
        }
    }

    /// <summary>
    /// Grows the story bubble and types the quest description, once per dialog instance. A null
    /// quest leaves the bubble and the flag unchanged.
    /// </summary>
    public void ShowQuestTabBubble(QuestData questData)
    {
        if (!isQuestTabOpened && questData != null)
        {
            iTween.ScaleTo(questTabBubble.gameObject, iTween.Hash("scale", endScale, "time", time, "easetype", "linear"));
            PlayTypewriteEffect(bubbleToptext.gameObject, questData.Description);
            isQuestTabOpened = true;
        }
    }

    /// <summary>
    /// Unlike the story version, there is no null check: questData must be non-null.
    /// InitDailyQuestTab calls this only in its non-null branch.
    /// </summary>
    public void ShowQuestDailyTabBubble(QuestData questData)
    {
        if (!isDailyQuestTabOpened)
        {
            iTween.ScaleTo(dailyQuestTabBubble.gameObject, iTween.Hash("scale", endScale, "time", time, "easetype", "linear"));
            PlayTypewriteEffect(bubbleTopDailytext.gameObject, questData.Description);
            isDailyQuestTabOpened = true;
        }
    }

    public void ShowBreedTabBubble()
    {
        if (!isBreedTabOpened)
        {
            iTween.ScaleTo(breedTabBubble.gameObject, iTween.Hash("scale", endScale, "time", time, "easetype", "linear"));
            PlayTypewriteEffect(bubbleTopBreedText.gameObject, StringsConstants.love_story_title);
            isBreedTabOpened = true;
        }
    }

    /// <summary>
    /// The bottom background and collider setup run before the level gate, so a locked tab still
    /// changes them. If the player is below the unlock level, only a toast appears: with unlock
    /// level 8 and level 7, the toast shows "8" and CurrentMode is not changed. If unlocked, the
    /// tab shows the quest or, when none is available, the countdown to new quests.
    /// </summary>
    public void InitDailyQuestTab()
    {
        ShowDogsBottomBG();
        HideEmptyQuestContainer();
        EnableDogItemsColliders();
        HideInfoPopups();

        if (DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.dailyQuestsUnlockLevel)
        {
            CurrentMode = QuestMode.daily_story_quest;
            ShowDailyQuestChaperValue();
            dailyQuestChapterLabel.color = whiteColor;
            questChapterLabel.color = brownColor;
            breedChapterLabel.color = brownColor;
            QuestData questData = QuestsManager.GetInstance().GetDailyQuestData();

            if (questData != null)
            {
                questDailyTabToggleBtn.value = true;
                SetupDailyBubbleResources();

                bubbleTopDailytext.text = questData.Description;
                dailyQuestRemainingTime.text = string.Empty;
                returnTimeTextDaily.text = Util.convertTimeInSecondsToString(questData.Duration);
                // Keeps the manager's daily selection while a quest is running or finished.
                // CreateDailySelectedDogsView therefore shows those dogs instead of empty slots.
                ResetAllDailyData();
                ClearSelectedDailyQuestDogView();
                ShowDailyQuestContainer();
                guideBubble.SetActive(true);

                CreateDailySelectedDogsView(questData);
                InitDailySuccessRewards(questData.successRewards);
                SetDailySuccessProcent();

                DeselectDogs();


                // The start price is shown as a bare number; the coin check happens in
                // DailyStartButton.
                dailyQuestStartValue.text = questData.questPrice.ToString();

                dailyQuestRemainingTimeContainer.SetActive(false);

                SetDailyTimerLabel(QuestsManager.GetInstance().GetDailyQuestData().TimeRemaining);

                HideDogPonts();

                ShowQuestDailyTabBubble(questData);

                // The chapter text is built as "Title ( state )". A title "Walk" with state "2"
                // gives "Walk ( 2 )".
                dailyQuestChapterValue.text = questData.Title + " ( " + QuestsManager.GetInstance().GetCurrentDailyStateInChapter() + " )";
            }
            else
            {
                if (CurrentMode == QuestMode.daily_story_quest)
                {
                    // Disabling collider, so guide can not be opened
                    DisableDogItemsColliders();
                }
                DeselectDogs(); // Need to deselect if no daily quests yet
                ResetContainers();

                // Shown when no daily quest is available; the countdown and speed-up price come
                // from the manager's remaining time.
                dailyQuestRemainingTimeContainer.SetActive(true);
                SetDailyQuestRemaningTimer();

                HideDailyQuestTabInfo();
            }
        }
        else
        {
            Util.ShowToastMassage(string.Format(StringsConstants.unlocks_at_level, DataManager.GetInstanse().userData.configData.dailyQuestsUnlockLevel.ToString()), Color.white, UtilConstants.TOAST_TIME);
        }
    }

    public void HideDailyQuestTabInfo()
    {
        HideDailyQuestTabDoneIcon();
        HideDailyQuestChaperValue();
    }

    public void ShowDailyQuestTabInfo()
    {
        ShowDailyQuestTabDoneIcon();
        ShowDailyQuestChaperValue();
    }

    /// <summary>
    /// The speed-up button is always shown here. A price above zero shows the priced label with the
    /// amount; a price of zero shows the free label instead, so finishing the wait costs nothing.
    /// </summary>
    public void SetDailyQuestRemaningTimer()
    {
        long value = QuestsManager.GetInstance().dailyQuestRemainingTime;
        dailyQuestRemainingTime.text = Util.convertTimeInSecondsToString(value);

        dailyQuestRemainingSpeedUpBtn.gameObject.SetActive(true);

        int diamondPrice = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(value);
        if (diamondPrice > 0)
        {
            dailyQuestRemainingSpeedUpLbl.gameObject.SetActive(true);
            dailyQuestRemainingFreeSpeedUpLbl.gameObject.SetActive(false);
            dailyQuestRemainingSpeedUpPriceLbl.text = diamondPrice.ToString();
        }
        else
        {
            dailyQuestRemainingSpeedUpLbl.gameObject.SetActive(false);
            dailyQuestRemainingFreeSpeedUpLbl.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The story and daily chapter values are shown one at a time. Each Show method hides the
    /// other; the Hide methods touch only their own value.
    /// </summary>
    public void ShowQuestChaperValue()
    {
        questChapterValue.gameObject.SetActive(true);
        dailyQuestChapterValue.gameObject.SetActive(false);
    }

    public void HideQuestChaperValue()
    {
        questChapterValue.gameObject.SetActive(false);
    }

    public void ShowDailyQuestChaperValue()
    {
        dailyQuestChapterValue.gameObject.SetActive(true);
        questChapterValue.gameObject.SetActive(false);
    }

    public void HideDailyQuestChaperValue()
    {
        dailyQuestChapterValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets only the startsActive flags, which NGUI reads as a toggle's initial state; the toggles'
    /// current values are not changed here.
    /// </summary>
    public void CheckBreedTab()
    {
        breedTabToggleBtn.startsActive = true;
        questTabToggleBtn.startsActive = false;
        questDailyTabToggleBtn.startsActive = false;
    }

    public void CheckQuestTab()
    {
        breedTabToggleBtn.startsActive = false;
        questTabToggleBtn.startsActive = true;
        questDailyTabToggleBtn.startsActive = false;
    }

    public void CheckDailyQuestTab()
    {
        breedTabToggleBtn.startsActive = false;
        questTabToggleBtn.startsActive = false;
        questDailyTabToggleBtn.startsActive = true;
    }

    /// <summary>
    /// Rebuilds the breed tab when the player's level allows it, and shows a toast with the unlock
    /// level otherwise. The manager's breeding-tab state is cleared before the pair view is
    /// restored from breedSelectedDogs. This is followed by each nest's cooldown, which can hide
    /// the start and claim buttons.
    /// </summary>
    public void InitBreedTab()
    {
        ShowDogsBottomBG();
        HideEmptyQuestContainer();
        EnableDogItemsColliders();
        HideInfoPopups();

        if (DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.breedUnlockLevel)
        {
            CurrentMode = QuestMode.breed;
            SetupBreedBubbleResources();
            dailyQuestChapterLabel.color = brownColor;
            questChapterLabel.color = brownColor;
            breedChapterLabel.color = whiteColor;
            breedTabToggleBtn.value = true;
            ClearSelectedBreedDogView();
            ShowBreedContainer();
            // Swaps every dog item to the breed behaviour component; in tutorial mode it also
            // schedules the breed-tab tutorial event.
            AddComponentToDogItem(QuestMode.breed);
            ResetBreedInfo();
            HideQuestChaperValue();
            HideDailyQuestChaperValue();
            dailyQuestRemainingTimeContainer.SetActive(false);
            QuestsBreedManager.GetInstance().ClearForBreedingTab();
            ShowBreedSelectedViewIfDogsBreeding();
            DeselectDogs();
            DrawBreedSpeedupButtonState();

            // Each nest still cooling down writes the same labels and timer, so when several nests
            // are cooling down the last one enumerated is shown.
            foreach (var item in QuestsBreedManager.GetInstance().nestsDatas)
            {
                if (item.Value.remainingCoolDownTime > 0f)
                {
                    int diamondPrice = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(item.Value.remainingCoolDownTime);
                    if (diamondPrice > 0)
                    {
                        breedCoolDownSpeedUpLbl.gameObject.SetActive(true);
                        breedCoolDownFreeSpeedUpLbl.gameObject.SetActive(false);
                        breedCoolDownSpeedUpPriceLbl.text = diamondPrice.ToString();
                    }
                    else
                    {
                        breedCoolDownSpeedUpLbl.gameObject.SetActive(false);
                        breedCoolDownFreeSpeedUpLbl.gameObject.SetActive(true);
                    }
                    // The cast drops fractional seconds: 12.7 remaining becomes 12.
                    SetNextBreedTimer((long)item.Value.remainingCoolDownTime);
                }
            }
            
            // Dog point markers are shown only in this tab; the quest tabs hide them.
            ShowDogPonts();
            ShowBreedTabBubble();
        }
        else
        {
            Util.ShowToastMassage(string.Format(StringsConstants.unlocks_at_level, DataManager.GetInstanse().userData.configData.breedUnlockLevel.ToString()), Color.white, UtilConstants.TOAST_TIME);
        }
    }

    /// <summary>
    /// Shows the first selected breed dog's remaining breedTime; nothing happens with no selected
    /// dogs or no label.
    /// </summary>
    public void InitBreedTimeState()
    {
        if (breedProgressTimerLabel != null && QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0)
        {
            breedProgressTimerLabel.text = StringsConstants.breed_time + "[c][ffda33]" + Util.convertTimeInSecondsToString(QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime) + "[-][/c]";
        }
    }

    /// <summary>
    /// Prices the breed speed-up from the first selected dog's breedTime using the breed-specific
    /// cost function, not the non-breed one used for quests and cooldowns. A positive price shows
    /// the paid label and the timer background; a zero price shows the free label. With no selected
    /// dogs nothing changes.
    /// </summary>
    public void DrawBreedSpeedupButtonState()
    {
        if (QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0)
        {
            // Setting speedup diamond amount
            int diamondPrice = Util.CalculateSpeedUpFeatherBasedOnRemainingTime(QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime);
            if (diamondPrice > 0)
            {
                // money icon
                speedUpLabel.gameObject.SetActive(true);
                breedSpeedupPriceLabel.text = diamondPrice.ToString();
                // free icon
                freeSpeedUpLabel.gameObject.SetActive(false);
                // timer background
                breedProgressTimerLabelBg.gameObject.SetActive(true);
                // speedup button shadow
                speedupPriceBg.SetActive(true);
            }
            else
            {
                speedupPriceBg.SetActive(false);
                // money icon
                speedUpLabel.gameObject.SetActive(false);
                // free icon
                freeSpeedUpLabel.gameObject.SetActive(true);
                // timer background
                breedProgressTimerLabelBg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With exactly two dogs in breedSelectedDogs, both slots are filled and locked, with no remove
    /// buttons and no start button. The claim or speed-up state is chosen from the first dog's
    /// breedTime, then the breeding points and the child gene are refreshed. With any other count,
    /// the start button is shown with the "new" icon and the speed-up and claim buttons are hidden.
    /// </summary>
    public void ShowBreedSelectedViewIfDogsBreeding()
    {
        if (QuestsBreedManager.GetInstance().breedSelectedDogs.Count == 2)
        {

            selectedBreedLeft.InitFullView(QuestsBreedManager.GetInstance().breedSelectedDogs[0], false);
            selectedBreedRight.InitFullView(QuestsBreedManager.GetInstance().breedSelectedDogs[1], false);
            selectedBreedLeft.removeBtn.gameObject.SetActive(false);
            selectedBreedRight.removeBtn.gameObject.SetActive(false);
            breedStartBtn.gameObject.SetActive(false);
            HideBreedTabNewIcon();

            //set status
            if ((QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0) && (QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime == 0))
            {
                breedClaimBtn.gameObject.SetActive(true);
                ShowBreedTabDoneIcon();
                HideBreedSpeedupButton();
                breedProgressTimerLabelBg.gameObject.SetActive(false);
            }
            else
            {
                breedClaimBtn.gameObject.SetActive(false);
                HideBreedTabDoneIcon();
                ShowBreedSpeedupButton();
                breedProgressTimerLabelBg.gameObject.SetActive(true);

                // While breeding runs, the two parent gene sprites are named "gene_" plus each
                // dog's geneId, in slot order.
                breedFirstGeneImage.spriteName = "gene_" + QuestsBreedManager.GetInstance().breedSelectedDogs[0].geneId;
                breedSecondGeneImage.spriteName = "gene_" + QuestsBreedManager.GetInstance().breedSelectedDogs[1].geneId;
            }

            // The points text is set through GameScene.instance.questStoryDialog rather than
            // through this instance.
            GameScene.instance.questStoryDialog.SetBreedPointsText(QuestsBreedManager.GetInstance().CalculateBreedingPoint());
            QuestsBreedManager.GetInstance().SetChildGeneAndRouletteTile();
        }
        else
        {
            ShowBreedTabNewIcon();
            breedStartBtn.gameObject.SetActive(true);
            breedClaimBtn.gameObject.SetActive(false);
            HideBreedTabDoneIcon();

            HideBreedSpeedupButton();
        }
    }

    /// <summary>
    /// Hides all three tab containers; each Show*Container calls this first, so only one container
    /// is ever active after it.
    /// </summary>
    public void ResetContainers()
    {
        HideQuestContainer();
        HideBreedContainer();
        HideDailyQuestContainer();
    }

    /// <summary>
    /// Callback for the character image download. Unity's overloaded == makes "this == null" true
    /// once the dialog is destroyed, so a late callback returns early. If the guide field is empty,
    /// a UITexture on this object is used instead. The texture is read from DataLoader's cache
    /// under the same path.
    /// </summary>
    public void ImgDownloadComplete(string path)
    {
        if (this == null)
        {
            return;
        }

        if (guide == null)
        {
            guide = GetComponent<UITexture>();

            if (guide == null)
            {
                return;
            }

        }
        guide.mainTexture = (Texture)DataLoader.getInstance().textures[path];
    }

    public void HideQuestContainer()
    {
        questContainer.SetActive(false);
    }

    /// <summary>
    /// Besides showing the breed container, this resets both breed slots to their empty view and
    /// clears the three gene sprites. ShowBreedSelectedViewIfDogsBreeding must run after it to
    /// restore a running pair.
    /// </summary>
    public void ShowBreedContainer()
    {
        ResetContainers();
        breedContainer.SetActive(true);
        selectedBreedLeft.InitBreedEmptyView();
        selectedBreedRight.InitBreedEmptyView();
        breedFirstGeneImage.spriteName = string.Empty;
        breedSecondGeneImage.spriteName = string.Empty;
        breedFinalGeneImage.spriteName = string.Empty;
    }

    public void HideBreedContainer()
    {
        breedContainer.SetActive(false);
    }

    /// <summary>
    /// Showing the story or daily container also swaps the dog items' behaviour component to match.
    /// </summary>
    public void ShowQuestContainer()
    {
        ResetContainers();
        questContainer.SetActive(true);
        AddComponentToDogItem(QuestMode.story_quest);
    }

    public void ShowDailyQuestContainer()
    {
        ResetContainers();
        dailyQquestContainer.SetActive(true);
        AddComponentToDogItem(QuestMode.daily_story_quest);
    }

    public void HideDailyQuestContainer()
    {
        dailyQquestContainer.SetActive(false);
    }

    /// <summary>
    /// Registers force-show as this dialog's mode with the base Dialog.
    /// </summary>
    public override void InitDialogMode()
    {
        dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
    }

    /// <summary>
    /// Each time the dialog opens, the breeding-tab state is cleared and the story quest's
    /// character image is requested by QuestInfoID. The story tab toggle is turned on and the breed
    /// tab's done and "new" icons are recomputed.
    /// </summary>
    public override void Show()
    {
        base.Show();
        QuestsBreedManager.GetInstance().ClearForBreedingTab();

        QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();
        if (questData != null)
        {
            AssetManager.GetInstance().LoadImage(Util.getLoadUrlByType("character", questData.QuestInfoID.ToString()), Util.getLoadPathByType("character"), ImgDownloadComplete);
        }

        questTabToggleBtn.value = true;
        InitReadyIconsModeOnShow();
    }
    
    /// <summary>
    /// On later visits the bubble is snapped to full size and the typewriter removed; on the first
    /// visit it starts at zero scale so ShowQuestDailyTabBubble can grow it. The story and breed
    /// versions below follow the same rule.
    /// </summary>
    public void SetupDailyBubbleResources()
    {
        if (isDailyQuestTabOpened)
        {
            dailyQuestTabBubble.transform.localScale = endScale;
            ResetTypeWriterEffectSettings(bubbleTopDailytext.gameObject);
        }
        else
        {
            dailyQuestTabBubble.transform.localScale = startScale;
        }
    }

    public void SetupQuestBubbleResources()
    {
        if (isQuestTabOpened)
        {
            questTabBubble.transform.localScale = endScale;
            ResetTypeWriterEffectSettings(bubbleToptext.gameObject);
        }
        else
        {
            questTabBubble.transform.localScale = startScale;
        }
    }

    public void SetupBreedBubbleResources()
    {
        if (isBreedTabOpened)
        {
            breedTabBubble.transform.localScale = endScale;
            ResetTypeWriterEffectSettings(bubbleTopBreedText.gameObject);
        }
        else
        {
            breedTabBubble.transform.localScale = startScale;
        }
    }

    /// <summary>
    /// The breed tab's done icon shows when the first selected dog's breedTime is exactly 0. The
    /// start button and "new" icon are hidden only when a full pair of two dogs is selected.
    /// </summary>
    public void InitReadyIconsModeOnShow()
    {
        if ((QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0) && (QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime == 0))
        {
            ShowBreedTabDoneIcon();
        }
        else
        {
            HideBreedTabDoneIcon();
        }

        if (QuestsBreedManager.GetInstance().breedSelectedDogs.Count == 2)
        {
            breedStartBtn.gameObject.SetActive(false);
            HideBreedTabNewIcon();
        }
        else
        {
            ShowBreedTabNewIcon();
            breedStartBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Entry point for filling the dialog. The caller's list is kept and sorted in place, so the
    /// caller sees the new order. InitDogsList must run before InitQuestTab, because the tab setup
    /// attaches components to, and deselects, the items it creates.
    /// </summary>
    public void Init(List<BirdData> filteredDogDataList)
    {
        this.dogDataList = filteredDogDataList;

        // List.Sort is not stable, so dogs with equal trainPoint may come out in any order.
        this.dogDataList.Sort(this.questDogItemComparator);

        InitDialog();
        InitDogsList(dogDataList);
        InitQuestTab();
        InitBreedTabState();
        InitDailyQuestTabState();
        UpdateQuestStoryCurrencyLabels();
    }

    public void UpdateQuestStoryCurrencyLabels()
    {
        coinLabel.text = DataManager.GetInstanse().userData.coin.ToString();
        diamondLabel.text = DataManager.GetInstanse().userData.feather.ToString();
    }

    /// <summary>
    /// Below the unlock level, the breed tab's UIToggle component is disabled and its checkmark
    /// hidden; the daily version below does the same.
    /// </summary>
    public void InitBreedTabState()
    {
        if (DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.breedUnlockLevel)
        {
            breedTabToggleBtn.GetComponent<UIToggle>().enabled = true;
            breedTabCheckmark.gameObject.SetActive(true);
        }
        else
        {
            breedTabToggleBtn.GetComponent<UIToggle>().enabled = false;
            breedTabCheckmark.gameObject.SetActive(false);
        }
    }

    public void InitDailyQuestTabState()
    {
        if (DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.dailyQuestsUnlockLevel)
        {
            dailyQuestTabBtn.GetComponent<UIToggle>().enabled = true;
            dailyTabCheckmark.gameObject.SetActive(true);
        }
        else
        {
            dailyQuestTabBtn.GetComponent<UIToggle>().enabled = false;
            dailyTabCheckmark.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Strips the old mode components, then adds the one for questMode to every non-null dog item
    /// and sets CurrentMode to match. In tutorial mode, opening the breed tab raises its tutorial
    /// event a tenth of a second later.
    /// </summary>
    public void AddComponentToDogItem(QuestMode questMode)
    {
        RemoveComponentsFromDogItem();

        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i] != null)
            {
                if (questMode == QuestMode.story_quest)
                {
                    dogItemsList[i].gameObject.AddComponent<QuestStoryDogItem>();
                    CurrentMode = QuestMode.story_quest;
                }
                else if (questMode == QuestMode.breed)
                {
                    dogItemsList[i].gameObject.AddComponent<QuestBreedItem>();
                    CurrentMode = QuestMode.breed;
                }
                else if (questMode == QuestMode.daily_story_quest)
                {
                    dogItemsList[i].gameObject.AddComponent<DailyQuestItem>();
                    CurrentMode = QuestMode.daily_story_quest;
                }
            }
        }

        if (InputController.instance.isTutorialMode)
        {
            if (CurrentMode == QuestMode.breed)
            {
                // Invoke calls TriggerBreedEvent by name after 0.1 seconds.
                Invoke("TriggerBreedEvent", 0.1f);
            }
        }
    }

    void TriggerBreedEvent()
    {
        EventManager.TriggerEvent(TutorialManager.BREED_TAB_OPENED);
    }

    /// <summary>
    /// Removes any of the three mode components each dog item carries, so only one mode's component
    /// is present after AddComponentToDogItem.
    /// </summary>
    public void RemoveComponentsFromDogItem()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i] != null)
            {
                if ((dogItemsList[i].gameObject.GetComponent<QuestStoryDogItem>() != null) || (dogItemsList[i].gameObject.GetComponent<QuestBreedItem>() != null) || (dogItemsList[i].gameObject.GetComponent<DailyQuestItem>() != null))
                {
                    UnityEngine.Object.Destroy(dogItemsList[i].gameObject.GetComponent<QuestStoryDogItem>());
                }

                UnityEngine.Object.Destroy(dogItemsList[i].gameObject.GetComponent<QuestBreedItem>());
                UnityEngine.Object.Destroy(dogItemsList[i].gameObject.GetComponent<DailyQuestItem>());
            }
        }
    }

    /// <summary>
    /// Clears the daily slot grid and creates one slot per requirement, in requirement order.
    /// </summary>
    public void CreateDailySelectedDogsView(QuestData questData)
    {
        ClearSelectedDailyQuestDogView();
        for (int i = 0; i < questData.questInputRequirments.Count; i++)
        {
            CreateSelectedDailyDogtem(questData, i);
        }
    }

    /// <summary>
    /// Empties each existing slot's content without destroying the slot objects.
    /// </summary>
    public void ClearSelectedDailyQuestViewIfExists()
    {
        if (selectedDailyQuestItemsList != null)
        {
            for (int i = 0; i < selectedDailyQuestItemsList.Count; i++)
            {
                selectedDailyQuestItemsList[i].ClearStoryQuestItem();
            }
        }
    }

    /// <summary>
    /// Creates the daily slot for one requirement. If any daily dogs are selected, the slot shows
    /// dailySelectedDogs[indexRequirement]; that list must then hold an entry for every requirement
    /// index. With 3 requirements and 2 selected dogs, index 2 throws, and the exception is logged
    /// and rethrown.
    /// </summary>
    public void CreateSelectedDailyDogtem(QuestData questData, int indexRequirement)
    {
        try
        {
            QuestStorySelectedItem questSelectedItem = NGUITools.AddChildOriginalScale(this.selectedDailyQuestDogsGrid.gameObject, selectedDogPrefab).GetComponent<QuestStorySelectedItem>();
            questSelectedItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

            if (QuestsManager.GetInstance().dailySelectedDogs.Count > 0)
            {
                questSelectedItem.InitFullView(QuestsManager.GetInstance().dailySelectedDogs[indexRequirement], false);
            }
            else
            {
                questSelectedItem.InitDefaultView(questData, indexRequirement);
            }
            // Once the quest is started, the remove button is hidden so its dogs cannot be taken
            // out.
            if (questData.isQuestStarted)
            {
                questSelectedItem.removeBtn.gameObject.SetActive(false);
            }
            else
            {
                questSelectedItem.removeBtn.gameObject.SetActive(true);
            }
            selectedDailyQuestItemsList.Add(questSelectedItem);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
        // The grid is repositioned only after the slot is created without an exception.
        selectedDailyQuestDogsGrid.Reposition();
    }

    //quest elemenets

    public void CreateSelectedDogsView(QuestData questData)
    {
        ClearSelectedQuestDogView();
        for (int i = 0; i < questData.questInputRequirments.Count; i++)
        {
            CreateSelectedDogtem(questData, i);
        }
    }

    public void ClearSelectedQuestViewIfExists()
    {
        if (selectedQuestItemsList != null)
        {
            for (int i = 0; i < selectedQuestItemsList.Count; i++)
            {
                selectedQuestItemsList[i].ClearStoryQuestItem();
            }
        }
    }

    //breed elements
    public void AddSelectedBreedDogs()
    {
        // Adds a blank slot to the breed grid at the same 0.85 scale as the quest slots.
        QuestStorySelectedItem questSelectedItem = NGUITools.AddChildOriginalScale(this.selectedBreedItemsGrid.gameObject, selectedDogPrefab).GetComponent<QuestStorySelectedItem>();
        questSelectedItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        selectedBreedItemsGrid.Reposition();
    }

    //quest elements
    public void CreateSelectedDogtem(QuestData questData, int indexRequirement)
    {
        try
        {
            QuestStorySelectedItem questSelectedItem = NGUITools.AddChildOriginalScale(this.selectedQuestDogsGrid.gameObject, selectedDogPrefab).GetComponent<QuestStorySelectedItem>();
            questSelectedItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

            if (QuestsManager.GetInstance().storySelectedDogs.Count > 0)
            {
                questSelectedItem.InitFullView(QuestsManager.GetInstance().storySelectedDogs[indexRequirement], false);
            }
            else
            {
                questSelectedItem.InitDefaultView(questData, indexRequirement);
            }
            if (questData.isQuestStarted)
            {
                questSelectedItem.removeBtn.gameObject.SetActive(false);
            }
            else
            {
                questSelectedItem.removeBtn.gameObject.SetActive(true);
            }
            selectedQuestItemsList.Add(questSelectedItem);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
        selectedQuestDogsGrid.Reposition();
    }

    public void ClearSelectedQuestDogView()
    {
        while (selectedQuestDogsGrid.transform.childCount > 0)
        {
            NGUITools.Destroy(selectedQuestDogsGrid.transform.GetChild(0).gameObject);
        }
    }

    public void ClearSelectedDailyQuestDogView()
    {
        while (selectedDailyQuestDogsGrid.transform.childCount > 0)
        {
            NGUITools.Destroy(selectedDailyQuestDogsGrid.transform.GetChild(0).gameObject);
        }
    }

    public void ClearSelectedBreedDogView()
    {
        while (selectedBreedItemsGrid.transform.childCount > 0)
        {
            NGUITools.Destroy(selectedBreedItemsGrid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Hides the start button and the tab's "new" icon while the quest runs; the timer view itself
    /// is set by SetTimerLabel.
    /// </summary>
    public void ShowQuestStartedView()
    {
        startBtn.gameObject.SetActive(false);
        HideQuestTabNewIcon();
    }

    public void ShowDailyQuestStartedView()
    {
        dailyStartBtn.gameObject.SetActive(false);
        HideDailyQuestTabNewIcon();
    }

    /// <summary>
    /// Switches the story tab to the claim state and fires the tutorial event for a returning dog
    /// each time it is called. The pulse on the claim button starts only within the level limit.
    /// </summary>
    public void ShowQuestReadyView()
    {
        EventManager.TriggerEvent(TutorialManager.TERRIER_IS_BACK);
        startBtn.gameObject.SetActive(false);
        claimBtn.gameObject.SetActive(true);
        returnTimeTextRightBg.gameObject.SetActive(false);
        returnContainer.SetActive(true);
        questShadow.gameObject.SetActive(true);
        ShowQuestTabDoneIcon();
        returnIntext.gameObject.SetActive(false);
        questReadyLabel.gameObject.SetActive(true);
        returnTimeText.gameObject.SetActive(false);
        HideQuestTabNewIcon();

        StartStoryClaimBtnAnimation();
    }

    public void ShowDailyQuestReadyView()
    {
        dailyStartBtn.gameObject.SetActive(false);
        dailyClaimBtn.gameObject.SetActive(true);
        returnTimeTextDailyRightBg.gameObject.SetActive(false);
        returnContainerDaily.gameObject.SetActive(true);
        dailyQuestShadow.gameObject.SetActive(true);
        ShowDailyQuestTabDoneIcon();
        returnIntextDaily.gameObject.SetActive(false);
        dailyQuestReadyLabel.gameObject.SetActive(true);
        returnTimeTextDaily.gameObject.SetActive(false);
        HideDailyQuestTabNewIcon();
        StartDailyClaimBtnAnimation();
    }

    /// <summary>
    /// Shows the start button with the free or the paid start container. A price of 0 or less
    /// selects the free container; a price of 50 selects the paid one. The claim button and the
    /// done icon are hidden.
    /// </summary>
    public void ShowQuestCanStartView()
    {
        startBtn.gameObject.SetActive(true);

        if (QuestsManager.GetInstance().GetStoryQuestData().questPrice <= 0)
        {
            questPaidStartContainer.SetActive(false);
            questFreeStartContainer.SetActive(true);
        }
        else
        {
            questPaidStartContainer.SetActive(true);
            questFreeStartContainer.SetActive(false);
        }
        claimBtn.gameObject.SetActive(false);
        questReadyLabel.gameObject.SetActive(false);
        returnTimeText.gameObject.SetActive(true);
        HideQuestTabDoneIcon();
        ShowQuestTabNewIcon();
    }

    /// <summary>
    /// Daily counterpart of the can-start view, without the free or paid split.
    /// </summary>
    public void ShowDailyQuestCanStartView()
    {
        dailyStartBtn.gameObject.SetActive(true);
        dailyClaimBtn.gameObject.SetActive(false);
        dailyQuestReadyLabel.gameObject.SetActive(false);
        returnIntextDaily.gameObject.SetActive(true);
        returnTimeTextDaily.gameObject.SetActive(true);
        HideDailyQuestTabDoneIcon();
        ShowDailyQuestTabNewIcon();
    }

    /// <summary>
    /// Sets the shared labels and each quest's state view. For story and daily alike, remaining
    /// time above zero means running, zero time with the started flag means ready to claim, and
    /// anything else means ready to start.
    /// </summary>
    private void InitDialog()
    {
        QuestData storyQuestData = QuestsManager.GetInstance().GetStoryQuestData();
        QuestData dailyQuestData = QuestsManager.GetInstance().GetDailyQuestData();
        title.text = StringsConstants.quests;
        returnIntext.text = StringsConstants.return_in;
        returnIntextDaily.text = StringsConstants.return_in;
        startText.text = StringsConstants.start;
        dailyStartText.text = StringsConstants.start;
        if (storyQuestData != null)
        {
            questStartValue.text = storyQuestData.questPrice.ToString();
            bubbleToptext.text = storyQuestData.Description;

            returnTimeText.text = Util.convertTimeInSecondsToString(storyQuestData.Duration);

            questChapterValue.text = storyQuestData.Title + " ( " + QuestsManager.GetInstance().GetCurrentStateInChapter() + " )";
            questChapterLabel.text = QuestsManager.GetInstance().GetCurrentChapter();

            // This runs before the success-rate container's visibility is decided below, so the
            // slider label follows whatever active state the container already has.
            SetSuccessProcent();
        }
        breedStartText.text = StringsConstants.start;

        // Hides the success rate for the first five story quests of chapter 1: index+1 < 6 holds
        // for indexes 0 to 4. Index 4 in chapter 1 hides it, index 5 shows it, and chapter 2
        // always shows it.
        if ((QuestsManager.GetInstance().currentStoryQuestIndex + 1) < 6 && QuestsManager.GetInstance().currentChapter == 1)
        {
            successRateContainer.SetActive(false);
        }
        else
        {
            successRateContainer.SetActive(true);
            successChanceText.text = StringsConstants.success_rate;
            dailySuccessChanceText.text = StringsConstants.success_rate;
        }


        rewardText.text = StringsConstants.reward;
        dailyrewardText.text = StringsConstants.reward;
        returnIntext.gameObject.SetActive(true);
        breedChapterLabel.text = StringsConstants.love_story;
        dailyQuestChapterLabel.text = StringsConstants.daily_quests;

        if (storyQuestData != null)
        {
            if (storyQuestData.TimeRemaining > 0)
            {
                ShowQuestStartedView();
            }
            else if (storyQuestData.isQuestStarted)
            {
                ShowQuestReadyView();
            }
            else
            {
                ShowQuestCanStartView();
            }

            InitSuccessRewards(storyQuestData.successRewards);
        }

        if (dailyQuestData != null)
        {
            if (dailyQuestData.TimeRemaining > 0)
            {
                ShowDailyQuestStartedView();
            }
            else if (dailyQuestData.isQuestStarted)
            {
                ShowDailyQuestReadyView();
            }
            else
            {
                ShowDailyQuestCanStartView();
            }
            dailyQuestChapterValue.text = dailyQuestData.Title + " ( " + QuestsManager.GetInstance().GetCurrentDailyStateInChapter() + " )";
        }

    }

    /// <summary>
    /// Clears the daily reward grid and creates one reward item per entry, in list order.
    /// </summary>
    private void InitDailySuccessRewards(List<RewardData> successRewardsList)
    {
        ClearDailySuccessRewardsView();
        for (int i = 0; i < successRewardsList.Count; i++)
        {
            CreateDailySuccessRewardsList(successRewardsList[i], i);
        }
    }

    public void CreateDailySuccessRewardsList(RewardData data, int index)
    {
        CreateDailySuccessRewardItem(data, index);
    }

    /// <summary>
    /// Each reward item is scaled to 0.8 and the grid repositioned after every add; errors are
    /// logged and rethrown.
    /// </summary>
    public void CreateDailySuccessRewardItem(RewardData data, int index)
    {
        try
        {
            QuestReward dailyFreeAdItem = NGUITools.AddChild(dailySuccessGridView, successRewardPrefab).GetComponent<QuestReward>();
            dailyFreeAdItem.Init(data);
            dailyFreeAdItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            dailySuccessGridView.GetComponent<UIGrid>().Reposition();
            dailySuccessRewardItemList.Add(dailyFreeAdItem);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
    }

    /// <summary>
    /// Closes both info popups; every tab init calls this so no popup stays open across tab
    /// changes.
    /// </summary>
    public void HideInfoPopups()
    {
        HideNextQuestContainer();
        HideBreedHintContainer();
    }

    public void ClearDailySuccessRewardsView()
    {
        while (dailySuccessGridView.transform.childCount > 0)
        {
            NGUITools.Destroy(dailySuccessGridView.transform.GetChild(0).gameObject);
        }
    }

    //success container methods

    private void InitSuccessRewards(List<RewardData> successRewardsList)
    {
        ClearSuccessRewardsView();
        for (int i = 0; i < successRewardsList.Count; i++)
        {
            CreateSuccessRewardsList(successRewardsList[i], i);
        }
    }

    public void CreateSuccessRewardsList(RewardData data, int index)
    {
        CreateSuccessRewardItem(data, index);
    }

    public void CreateSuccessRewardItem(RewardData data, int index)
    {
        try
        {
            QuestReward dailyFreeAdItem = NGUITools.AddChild(this.successGridView, successRewardPrefab).GetComponent<QuestReward>();
            dailyFreeAdItem.Init(data);
            dailyFreeAdItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            successGridView.GetComponent<UIGrid>().Reposition();
            successRewardItemList.Add(dailyFreeAdItem);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
    }

    public void ClearSuccessRewardsView()
    {
        while (successGridView.transform.childCount > 0)
        {
            NGUITools.Destroy(successGridView.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// For a positive time, shows the countdown in both labels, hides the ready container and
    /// prices the speed-up; a price of 0 selects the free label. For zero or less, the ready view
    /// appears only if the quest was started; a quest never started keeps its current view.
    /// </summary>
    public void SetTimerLabel(long value)
    {
        if (value > 0)
        {
            returnTimeText.text = Util.convertTimeInSecondsToString(value);
            // The right-hand label puts the time after the "return in" text inside NGUI colour
            // tags, on one line.
            returnTimeTextRight.text = StringsConstants.return_in + " [c][ffda33]" + Util.convertTimeInSecondsToString(value) + "[-][/c]";
            returnTimeTextRightBg.gameObject.SetActive(true);
            returnContainer.SetActive(false);
            questShadow.gameObject.SetActive(false);
            returnIntext.gameObject.SetActive(true);

            int diamondPrice = Util.CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(value);
            if (diamondPrice > 0)
            {
                storyQuestSpeedUpLbl.gameObject.SetActive(true);
                storyQuestFreeSpeedUpLbl.gameObject.SetActive(false);
                storyQuestSpeedUpPriceLbl.text = diamondPrice.ToString();
            }
            else
            {
                storyQuestSpeedUpLbl.gameObject.SetActive(false);
                storyQuestFreeSpeedUpLbl.gameObject.SetActive(true);
            }
        }
        else
        {
            if (QuestsManager.GetInstance().GetStoryQuestData().isQuestStarted)
            {
                ShowQuestReadyView();
            }
        }
    }

    /// <summary>
    /// A positive cooldown hides both start and claim and shows the next-story countdown. When the
    /// cooldown is over, the first selected dog decides. Positive breedTime hides both buttons.
    /// Zero breedTime shows claim if it is breeding and start if not. No selection shows start. A
    /// negative breedTime matches no case and leaves the buttons as they were.
    /// </summary>
    public void SetNextBreedTimer(long value)
    {
        if (value > 0)
        {
            nextBreedLabelBg.gameObject.SetActive(true);
            breedStartBtn.gameObject.SetActive(false);
            breedClaimBtn.gameObject.SetActive(false);
            HideBreedTabNewIcon();
            breedProgressTimerLabelBg.gameObject.SetActive(false);
            nextBreedLabel.text = StringsConstants.next_story_in_text + " [c][ffda33]" + Util.convertTimeInSecondsToString(value) + "[-][/c]";
        }
        else
        {
            nextBreedLabelBg.gameObject.SetActive(false);
            if ((QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0) && QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime > 0)
            {
                breedStartBtn.gameObject.SetActive(false);
                breedClaimBtn.gameObject.SetActive(false);
            }
            else if ((QuestsBreedManager.GetInstance().breedSelectedDogs.Count > 0) && (QuestsBreedManager.GetInstance().breedSelectedDogs[0].breedTime == 0))
            {
                if (QuestsBreedManager.GetInstance().breedSelectedDogs[0].isBreeding)
                {
                    breedStartBtn.gameObject.SetActive(false);
                    breedClaimBtn.gameObject.SetActive(true);
                }
                else
                {
                    breedStartBtn.gameObject.SetActive(true);
                    breedClaimBtn.gameObject.SetActive(false);
                }

            }
            else if (QuestsBreedManager.GetInstance().breedSelectedDogs.Count == 0)
            {
                breedStartBtn.gameObject.SetActive(true);
                breedClaimBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Daily counterpart of SetTimerLabel without speed-up pricing. The right label puts the time
    /// on a second line, and at zero the ready view shows only for a started quest.
    /// </summary>
    public void SetDailyTimerLabel(long value)
    {
        if (value > 0)
        {
            returnTimeTextDaily.text = Util.convertTimeInSecondsToString(value);
            returnTimeTextDailyRight.text = StringsConstants.return_in + "\n[c][ffda33]" + Util.convertTimeInSecondsToString(value) + "[-][/c]";
            returnTimeTextDailyRightBg.gameObject.SetActive(true);
            returnContainerDaily.gameObject.SetActive(false);
            dailyQuestShadow.gameObject.SetActive(false);
            returnIntextDaily.gameObject.SetActive(true);

        }
        else
        {
            if (QuestsManager.GetInstance().GetDailyQuestData().isQuestStarted)
            {
                ShowDailyQuestReadyView();
            }
        }

    }

    //dogs list

    private void InitDogsList(List<BirdData> filteredDogDataList)
    {
        ClearGridView();
        for (int i = 0; i < filteredDogDataList.Count; i++)
        {
            CreateDogsList(filteredDogDataList[i]);
        }
    }

    public void CreateDogsList(BirdData dogData)
    {
        CreateQuestStoryItem(dogData);
    }

    /// <summary>
    /// Each item is named "gene" plus its geneId: geneId 3 gives "gene3", and dogs that share a
    /// gene share a name. The grid is repositioned after every add; errors are logged and rethrown.
    /// </summary>
    public void CreateQuestStoryItem(BirdData dogData)
    {
        try
        {
            QuestStoryItem dogItem = NGUITools.AddChild(this.questGridView, itemPrefab).GetComponent<QuestStoryItem>();
            dogItem.Init(dogData);
            dogItem.name = "gene" + dogData.geneId;
            questGridView.GetComponent<UIGrid>().Reposition();
            dogItemsList.Add(dogItem);

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
    }

    public void ClearGridView()
    {
        while (questGridView.transform.childCount > 0)
        {
            NGUITools.Destroy(questGridView.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Turns off the toggle of every item whose dogData equals the given dog, as BirdData.Equals
    /// defines it.
    /// </summary>
    public void DeselectDogItemByData(BirdData dogData)
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i].dogData.Equals(dogData) && dogItemsList[i] != null)
            {
                dogItemsList[i].gameObject.GetComponent<UIToggle>().value = false;
            }
        }
    }

    public void DeselectDogs()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i] != null)
            {
                dogItemsList[i].gameObject.GetComponent<UIToggle>().value = false;
            }
        }
    }

    /// <summary>
    /// With colliders off, dog items cannot be clicked; InitDailyQuestTab uses this when no daily
    /// quest exists, and each tab init turns them back on first.
    /// </summary>
    public void DisableDogItemsColliders()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i] != null)
            {
                dogItemsList[i].gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    public void EnableDogItemsColliders()
    {
        for (int i = 0; i < dogItemsList.Count; i++)
        {
            if (dogItemsList[i] != null)
            {
                dogItemsList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Appends the percent string from StringsConstants to the given text; the daily version below
    /// writes the daily label.
    /// </summary>
    public void SetProgressValue(string valueText)
    {
        sliderValue.text = valueText + StringsConstants.percent;
    }

    public void SetDailyProgressValue(string valueText)
    {
        dailySliderValue.text = valueText + StringsConstants.percent;
    }

    public void ShowGuideBubble()
    {
        guideBubble.SetActive(true);
    }

    public void HideGuideBubble()
    {
        guideBubble.SetActive(false);
    }

    public void ShowTopBubble()
    {
        topBubble.gameObject.SetActive(true);
    }

    public void HideTopBubble()
    {
        topBubble.gameObject.SetActive(false);
    }

    /// <summary>
    /// The quests button starts pulsing for every claim except the very first story quest. For
    /// chapter 1, index 0 gives 0+1 &gt; 1 false, so there is no pulse; index 1 or any later
    /// chapter pulses.
    /// </summary>
    public void ClaimQuest()
    {
        StopStoryClaimBtnIconAnimation();

        if (GameScene.instance != null)
        {
            if (QuestsManager.GetInstance().currentChapter > 1 || QuestsManager.GetInstance().currentStoryQuestIndex + 1 > 1)
            {
                GameScene.instance.questsBtn.GetComponent<QuestButton>().StartIconAnimation();
            }
        }

        QuestsManager.GetInstance().ClaimStoryQuest();
        Hide();
    }

    /// <summary>
    /// The pair's wheel is chosen first; the wheel dialog's start begins the breeding.
    /// </summary>
    public void StartBreed()
    {
        // Nothing happens unless exactly two dogs are selected; the wheel dialog is queued as a
        // sub dialog and then initialised.
        if (QuestsBreedManager.GetInstance().breedSelectedDogs.Count == 2)
        {
            DialogQueueManager.instance.PrepareDialog(GameScene.instance.wheelSelectDialog, MODE_TYPE_SUB_DIALOG);
            GameScene.instance.wheelSelectDialog.init();
        }
    }

    /// <summary>
    /// Starts the story quest. It checks, in order, that every requirement has a dog, then that the
    /// player has enough coins. For quests 0 to 4 of chapter 1, a non-empty success label and a
    /// success below 100 block the start with a mismatch toast. Example: index 2, chapter 1, 80% is
    /// blocked; 100% or any later chapter goes ahead.
    /// </summary>
    public void StartStoryQuest()
    {
        QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();
        List<BirdData> dogDataList = QuestsManager.GetInstance().storySelectedDogs;

        if (dogDataList.Count == questData.questInputRequirments.Count)  //all of dog required for quest is selected
        {
            if (DataManager.GetInstanse().userData.coin >= questData.questPrice)
            {
                if (sliderValue.text.Length != 0 && QuestsManager.GetInstance().storyQuestSuccessProcent < 100 && (QuestsManager.GetInstance().currentStoryQuestIndex < 5) && (QuestsManager.GetInstance().currentChapter == 1))
                {
                    if (QuestsManager.GetInstance().geneMismatch)
                    {
                        Util.ShowToastMassage(StringsConstants.gene_mismatch_for_quest, Color.white, UtilConstants.TOAST_TIME);
                    }
                    else
                    {
                        Util.ShowToastMassage(StringsConstants.level_mismatch_for_quest, Color.white, UtilConstants.TOAST_TIME);
                        // On a level mismatch, the first slot's location button is set pulsing;
                        // selectedQuestItemsList must hold at least one slot here.
                        selectedQuestItemsList[0].questStoryItem.locationButton.GetComponent<TweenScale>().enabled = true;
                    }
                }
                else
                {
                    GameScene.instance.questsBtn.GetComponent<QuestButton>().StopIconAnimation();
                    QuestData.QuestBirdData questBirdData = null;
                    for (int i = 0; i < dogDataList.Count; i++)
                    {
                        int requirmentNumber = -1;
                        dogDataList[i].inQuest = true;
                        foreach (KeyValuePair<int, string> keyValuePair in selectedDogsByRequarment)
                        {
                            if (dogDataList[i].userBirdId.Equals(keyValuePair.Value))
                            {
                                requirmentNumber = keyValuePair.Key;
                                break;
                            }
                        }

                        questBirdData = new QuestData.QuestBirdData(
                            int.Parse(dogDataList[i].userBirdId), int.Parse(dogDataList[i].birdId),
                            dogDataList[i].name, dogDataList[i].rarityID, dogDataList[i].tokenId, requirmentNumber);
                        questData.questDog.Add(questBirdData);
                    }
                    questData.successProcent = QuestsManager.GetInstance().storyQuestSuccessProcent;

                    ShowQuestStartedView();

                    QuestsManager.GetInstance().StartStoryQuest(questData, selectedDogsByRequarment);

                    // Raises at most one tutorial event per start: the first unmet requirement in
                    // the order shown. Each later event also needs its quest index, 5 or more for
                    // one and exactly 1 for the other.
                    if (InputController.instance.isTutorialMode)
                    {
                        if (!PreferenceManager.getInstance().IsTutorialRequirement(TutorialManager.DOG_SENT_TO_QUEST))
                        {
                            EventManager.TriggerEvent(TutorialManager.DOG_SENT_TO_QUEST);
                        }
                        else if (!PreferenceManager.getInstance().IsTutorialRequirement(TutorialManager.DOG_SENT_TO_QUEST_2)
                            && QuestsManager.GetInstance().currentStoryQuestIndex >= 5)
                        {
                            EventManager.TriggerEvent(TutorialManager.DOG_SENT_TO_QUEST_2);
                        }
                        else if (!PreferenceManager.getInstance().IsTutorialRequirement(TutorialManager.DOG_SENT_TO_QUEST_1_5)
                            && QuestsManager.GetInstance().currentStoryQuestIndex == 1)
                        {
                            EventManager.TriggerEvent(TutorialManager.DOG_SENT_TO_QUEST_1_5);
                        }
                    }
                    Hide();

                    // Starts the goal icon pulse only when the player is exactly level 5.
                    if (DataManager.GetInstanse().userData.level == 5)
                    {
                        manager.GoalManager.getInstance().StartGoalIconAnimation();
                    }
                }
            }
            else
            {
                Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
            }
        }
        else
        {
            Util.ShowToastMassage(StringsConstants.out_off_limit, Color.white, UtilConstants.TOAST_TIME);
        }
    }

    /// <summary>
    /// After the base hide, the guide texture reference is dropped and both success sliders are
    /// reset to 0.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        guide.mainTexture = null;
        ResetSliderValues();
    }

    /// <summary>
    /// Recomputes the story success rate from the manager's selected dogs and stores it in the
    /// manager even when the rate is hidden. StartStoryQuest reads that stored value. The label and
    /// slider update only when the container is visible: 73 becomes "73%" and a slider value of
    /// 0.73.
    /// </summary>
    public void SetSuccessProcent()
    {
        QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();
        QuestsManager.GetInstance().storyQuestSuccessProcent = QuestsManager.GetInstance().CalculateSuccessProcent(QuestsManager.GetInstance().storySelectedDogs, questData, true);

        if (successRateContainer.activeSelf)
        {
            sliderValue.text = QuestsManager.GetInstance().storyQuestSuccessProcent + "%";
            successChanceSlider.value = QuestsManager.GetInstance().storyQuestSuccessProcent / 100f;
        }
    }

    /// <summary>
    /// The story slider is reset only while its container is visible; the daily slider is always
    /// reset.
    /// </summary>
    public void ResetSliderValues()
    {
        if (successRateContainer.activeSelf)
        {
            sliderValue.text = "0" + StringsConstants.percent;
            successChanceSlider.value = 0.0f;
        }
        dailySliderValue.text = "0" + StringsConstants.percent;
        dailySuccessChanceSlider.value = 0.0f;
    }

    /// <summary>
    /// Daily counterpart of SetSuccessProcent; it passes false where the story version passes true
    /// and always updates its label and slider.
    /// </summary>
    public void SetDailySuccessProcent()
    {
        QuestData questData = QuestsManager.GetInstance().GetDailyQuestData();
        QuestsManager.GetInstance().dailySuccessProcent = QuestsManager.GetInstance().CalculateSuccessProcent(QuestsManager.GetInstance().dailySelectedDogs, questData, false);
        dailySliderValue.text = QuestsManager.GetInstance().dailySuccessProcent + "%";
        dailySuccessChanceSlider.value = QuestsManager.GetInstance().dailySuccessProcent / 100f;
    }

    /// <summary>
    /// Fills the left breed slot first, then the right. If both are taken the call changes nothing.
    /// Each slot also sets its parent gene sprite to "gene_" plus the dog's geneId.
    /// </summary>
    public void SelectDogForBreed(BirdData dogData, QuestStoryItem breedDogItem)
    {
        if (!selectedBreedLeft.isSelected)
        {
            selectedBreedLeft.questStoryItem = breedDogItem;
            selectedBreedLeft.InitFullView(dogData, false);


            breedFirstGeneImage.spriteName = "gene_" + dogData.geneId;
        }
        else if (!selectedBreedRight.isSelected)
        {
            selectedBreedRight.questStoryItem = breedDogItem;
            selectedBreedRight.InitFullView(dogData, false);

            breedSecondGeneImage.spriteName = "gene_" + dogData.geneId;
        }
    }

    /// <summary>
    /// requirmentIndex must be a valid index into selectedQuestItemsList. The map write replaces
    /// any dog previously stored for that requirement.
    /// </summary>
    private void SelectDogForStoryQuest(int requirmentIndex, BirdData dogData, QuestStoryItem questStoryDogItem)
    {
        selectedQuestItemsList[requirmentIndex].questStoryItem = questStoryDogItem;
        selectedQuestItemsList[requirmentIndex].InitFullView(dogData, true);
        selectedDogsByRequarment[requirmentIndex] = dogData.userBirdId;
    }

    private void SelectDogForDailyQuest(int requirmentIndex, BirdData dogData, QuestStoryItem questDailyDogItem)
    {
        selectedDailyQuestItemsList[requirmentIndex].questStoryItem = questDailyDogItem;
        selectedDailyQuestItemsList[requirmentIndex].InitFullView(dogData, true);
        selectedDailyDogsByRequarment[requirmentIndex] = dogData.userBirdId;
    }

    /// <summary>
    /// Returns the index of the first story slot not yet selected, or -1 when all are filled. With
    /// slots [selected, free, free] it returns 1. It walks questInputRequirments by count, so the
    /// slot list must be at least that long.
    /// </summary>
    public int CheckDogForQuest(BirdData dogData)
    {
        QuestData questData = QuestsManager.GetInstance().GetStoryQuestData();
        int requirmentIndex = -1;
        for (int i = 0; i < questData.questInputRequirments.Count; i++)
        {
            if ((!selectedQuestItemsList[i].isSelected) && (!selectedQuestItemsList[i].isSelected))
            {
                requirmentIndex = i;
                break;
            }
        }
        return requirmentIndex;
    }

    /// <summary>
    /// Daily counterpart of CheckDogForQuest, using the daily slots and the daily quest's
    /// requirement count.
    /// </summary>
    public int CheckDogForDailyQuest(BirdData dogData)
    {
        QuestData questData = QuestsManager.GetInstance().GetDailyQuestData();
        int requirmentIndex = -1;
        for (int i = 0; i < questData.questInputRequirments.Count; i++)
        {
            if ((!selectedDailyQuestItemsList[i].isSelected) && (!selectedDailyQuestItemsList[i].isSelected))
            {
                requirmentIndex = i;
                break;
            }
        }
        return requirmentIndex;
    }

    /// <summary>
    /// Records the dog in the manager's story selection, fills the slot and the requirement map,
    /// and closes the next-quest popup.
    /// </summary>
    public void AddToSelectedDogs(int requirmentIndex, BirdData dogData, QuestStoryItem questStoryDogItem)
    {
        QuestsManager.GetInstance().storySelectedDogs.Add(dogData);
        SelectDogForStoryQuest(requirmentIndex, dogData, questStoryDogItem);
        HideNextQuestContainer();
    }

    public void AddToDailySelectedDogs(int requirmentIndex, BirdData dogData, QuestStoryItem questDailyDogItem)
    {
        QuestsManager.GetInstance().dailySelectedDogs.Add(dogData);
        SelectDogForDailyQuest(requirmentIndex, dogData, questDailyDogItem);
        HideNextQuestContainer();
    }

    /// <summary>
    /// Removes the dog only from the manager's story list; the slot view and
    /// selectedDogsByRequarment are left unchanged.
    /// </summary>
    public void RemoveSelectedDod(BirdData dogData)
    {
        QuestsManager.GetInstance().storySelectedDogs.Remove(dogData);
    }

    /// <summary>
    /// Clears the story slot list and requirement map and also calls the manager's ResetAllData;
    /// InitQuestTab calls it before recreating the slots.
    /// </summary>
    public void ResetAllData()
    {
        selectedQuestItemsList.Clear();
        QuestsManager.GetInstance().ResetAllData();
        selectedDogsByRequarment.Clear();
    }

    /// <summary>
    /// The daily quest must be non-null here, since its state is read directly. The manager's daily
    /// selection is cleared only for a quest with zero time that is neither started nor completed;
    /// a running or finished quest keeps its dogs.
    /// </summary>
    public void ResetAllDailyData()    
    {
        selectedDailyQuestItemsList.Clear();
        QuestData current = QuestsManager.GetInstance().GetDailyQuestData();
        if(current.TimeRemaining == 0 && !current.isQuestStarted && !current.isQuestCompleted)
        {
            QuestsManager.GetInstance().dailySelectedDogs.Clear();
        }
        
        selectedDailyDogsByRequarment.Clear();
    }

    /// <summary>
    /// Returns the first story slot holding a dog equal to dogData, skipping empty slots, or null
    /// when none matches.
    /// </summary>
    public QuestStorySelectedItem GetStorySelectedItemByDogData(BirdData dogData)
    {
        for (int i = 0; i < selectedQuestItemsList.Count; i++)
        {
            if (selectedQuestItemsList[i].dogData != null && selectedQuestItemsList[i].dogData.Equals(dogData))
            {
                return selectedQuestItemsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Daily counterpart of GetStorySelectedItemByDogData.
    /// </summary>
    public QuestStorySelectedItem GetDailySelectedItemByDogData(BirdData dogData)
    {
        for (int i = 0; i < selectedDailyQuestItemsList.Count; i++)
        {
            if (selectedDailyQuestItemsList[i].dogData != null && selectedDailyQuestItemsList[i].dogData.Equals(dogData))
            {
                return selectedDailyQuestItemsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The cast truncates toward zero: 12.9 shows "12" and -0.5 shows "0".
    /// </summary>
    public void SetBreedPointsText(float pointValue)
    {
        breedPointsText.text = ((int)pointValue).ToString();
    }

    //show child gene name and gene image
    public void SetBreedGeneTextAndImage(string childGeneName, int geneId)
    {
        breedGeneText.text = childGeneName;
        breedGeneImage.spriteName = "gene_" + geneId;
        breedFinalGeneImage.spriteName = "gene_" + geneId;
        if (geneId == 1)
        {
            breedGeneText.color = epicColor;
        }
        else if (geneId == 2)
        {
            breedGeneText.color = uncommonColor;
        }
        if (geneId == 3)
        {
            breedGeneText.color = commonColor;
        }
        if (geneId == 4)
        {
            breedGeneText.color = rareColor;
        }
        if (geneId == 5)
        {
            breedGeneText.color = legendaryColor;
        }
    }

    public void SetBreedMoreText(string moreText)
    {
        breedMoreText.text = moreText;
    }

    /// <summary>
    /// Shows the result container with the reward caption; ResetBreedInfo hides it again.
    /// </summary>
    public void SetBreedResultText()
    {
        breedresultContainer.gameObject.SetActive(true);
        breedResultText.text = StringsConstants.reward;
    }

    /// <summary>
    /// Clears points to "0", blanks the gene and extra texts, names the gene sprites "gene_0" and
    /// hides the result container.
    /// </summary>
    public void ResetBreedInfo()
    {
        SetBreedPointsText(0.0f);
        SetBreedGeneTextAndImage(string.Empty, 0);
        SetBreedMoreText(string.Empty);
        breedresultContainer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Orders dogs by trainPoint, highest first: 30 against 10 returns -1, so 30 sorts earlier, and
    /// equal points return 0.
    /// </summary>
    public class QuestDogItemComparator : IComparer<BirdData>
    {
        public QuestDogItemComparator()
        {
        }

        public int Compare(BirdData object1, BirdData object2)
        {
            if (object1.trainPoint > object2.trainPoint) return -1;
            if (object1.trainPoint < object2.trainPoint) return 1;
            return 0;
        }
    }
}
