/*
 * Displays one goal entry in the goals list. InitGoalItem fills in the title, description,
 * progress count, cage label, hint, skip price and reward tiles, and wires up the show, skip and
 * cage buttons. The icon is loaded one frame later: InitImageLoad only stores the goal and raises
 * a flag, and Update then chooses a shop item, a shop creature or a goal image as the source. The
 * button handlers send the player to the shop, a dog, a quest dialog or a cage. SkipGoal and
 * InitClaim mark the goal claimed, save it, and ask the goal manager and the goals dialog to
 * redraw. Two goal references are kept: curGoalData for the view and the actions, and goalData for
 * the pending image load and for GoToCage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using util;
using loader;
using data;
using manager;
using System.Linq;
using UnityEngine;
/// <summary>
/// Represents goal item in list of current goals.
/// </summary>
public class GoalItem : MonoBehaviour
{
    public UISprite GoalItemimage;

    public UITexture IconTexture;

    public UILabel Title;

    public UILabel Desc;

    public UILabel Value;

    public UILabel Hint;

    public UILabel skipPriceLbl;

    public UILabel claimLabel;

    public UILabel rewarsLabel;

    public UILabel showLabel;

    public UIButton ClaimBtn;

    public UIButton SkipBtn;

    public UIButton GoToItemBtn;

    GoalData curGoalData;

    /// <summary>
    /// Goal path value that GoToShop sends to the room upgrade tutorial arrow instead of the shop.
    /// </summary>
    public static readonly string CATEGORY_ROOM_UPGRADE = "scene.roominfo.upgrade";

    public GameScene gameScene; // Reference to root script

    public GameObject gridView;                  // Reference to grid for rewards

    // cage data for goal
    public UILabel cageInfo;

    // goalItem type image or dogimage
    private bool isItem = false;

    public string goToCategory { get; set;}

    public int SkipPrice { get; set;}

    void Start ()
    {
        gameScene = GameScene.instance;
    }

    /// <summary>
    /// Set by InitImageLoad and cleared by Update after one load request, so each InitImageLoad
    /// call queues a single download.
    /// </summary>
    bool downloadImage = false;
    /// <summary>
    /// Goal whose icon Update loads. GoToCage also reads its Cage number, so it has to be set
    /// through InitGoalItem before the cage button works.
    /// </summary>
    GoalData goalData;


    void Update ()
    {
        // An ImgUrl of "item" or "creature" means Value holds a shop item or bird id, and that
        // entry's own URL and path are used. Any other ImgUrl is treated as a goal image name
        // resolved through Util.
        if (downloadImage) {
            if (goalData.ImgUrl.Equals ("item")) {
                ShopItemData item = ShopDataManager.GetInstance ().GetItemById (goalData.Value.ToString ());
                AssetManager.GetInstance ().LoadImage (item.Url, item.Path, ImgDownloadComplete);
            } else if (goalData.ImgUrl.Equals ("creature")) {
                ShopBirdData item = ShopDataManager.GetInstance ().GetBirdById (goalData.Value.ToString ());
                AssetManager.GetInstance ().LoadImage (item.Url, item.Path, ImgDownloadComplete);
            } else {
                AssetManager.GetInstance ().LoadImage (Util.getLoadUrlByType ("goal", goalData.ImgUrl), Util.getLoadPathByType ("goal"), ImgDownloadComplete);
            }
            downloadImage = false;
        }
    }
    /// <summary>
    /// Sets the go button according to the goal type.
    /// </summary>
    private void SetGoShopButtonByType()
    {
        if (curGoalData.IsShow) {
            GoToItemBtn.gameObject.SetActive (true);
        } else {
            GoToItemBtn.gameObject.SetActive (false);
        }
    }
    /// <summary>
    /// Goes to cage which specified in goal data
    /// </summary>
    public void GoToCage ()
    {
        // Cage is 1-based: a goal Cage of 3 reads cages[2] and needs at least three cages. Nothing
        // happens if that cage is missing or is already the current one.
        if (DataManager.GetInstanse ().userData.cages.Count > goalData.Cage - 1 && !DataManager.GetInstanse ().userData.cages [goalData.Cage - 1].userCageId.Equals (DataManager.GetInstanse ().userData.cageData.userCageId)) {
            GoalsDialog.reopenFlag = true;
            gameScene.setCage (null, DataManager.GetInstanse ().userData.cages [goalData.Cage - 1].userCageId);
        }
    }

    /// <summary>
    /// Switches to the dog's cage when the dog lives elsewhere. Only when the dog is already in the
    /// current cage does it open the dog info dialog and outline the dog, which needs the scene to
    /// hold that bird's object.
    /// </summary>
    public void GoToDogInCurrentCage(BirdData data){
        if (!data.cageId.ToString ().Equals (DataManager.GetInstanse ().userData.cageData.userCageId)) {
            GameScene.instance.setCage (null, data.cageId.ToString ());
        } else {
            DogAI dogAi = GameScene.instance.getBirdById (data.userBirdId).GetComponent<DogAI> ();
            GameScene.instance.dogInfoNewDialog.Show(dogAi);
            dogAi.Outline();
        }
    }

    public void GoToShop ()
    {
        // Navigation works only in the player's own view mode; any other mode just shows a warning
        // toast.
        if (Global.currentViewMode == Global.ViewMode.viewModeUser) {
            gameScene.goalsDialogScript.Hide ();

            // For dog goals Value is a gene id, and the first matching owned dog is chosen. If the
            // player owns none, a toast says the dog is unavailable.
            if (curGoalData.GoalPath.Equals (ShopDataManager.CATEGORY_SCENE_DOG)) {
                List<BirdData> list = DataManager.GetInstanse ().GetDogsListByGeneId (curGoalData.Value);
                if (list.Count > 0) {
                    GoToDogInCurrentCage(list [0]);
                } else {
                    Util.ShowToastMassage (StringsConstants.dog_is_not_available, Color.white, UtilConstants.TOAST_TIME);
                }
            } else if (curGoalData.GoalPath.Equals (CATEGORY_ROOM_UPGRADE)) {
                GameScene.instance.roomMenuDialogScript.ShowRoomUpgradeTutorialArrow ();
            } else if (curGoalData.GoalPath.Equals (ShopDataManager.CATEGORY_BREED_QUEST)) {
                DialogManager.GetInstance ().ShowQuestsStoryDialog (false);
                GameScene.instance.questStoryDialog.CheckBreedTab ();
                GameScene.instance.questStoryDialog.InitBreedTab ();
            } else if (curGoalData.GoalPath.Equals (ShopDataManager.CATEGORY_DAILY_QUEST)) {
                DialogManager.GetInstance ().ShowQuestsStoryDialog (false);
                GameScene.instance.questStoryDialog.CheckDailyQuestTab ();
                GameScene.instance.questStoryDialog.InitDailyQuestTab ();
            } else if (curGoalData.GoalPath.Equals (ShopDataManager.CATEGORY_STORY_QUEST)) {
                GameScene.instance.QuestsBtnClick ();
            } else if (curGoalData.GoalPath.Equals (GoalManager.CATEGORY_CAGE)) {
                GameScene.instance.InitCageCells ();
            } else {
                // Any other GoalPath is treated as a shop category, with Value passed as the id of
                // the item to focus.
                DialogManager.GetInstance ().ShowShopDialog ();
                gameScene.ShopDialogScript.ShowShopView (curGoalData.GoalPath, curGoalData.Value.ToString ());
                gameScene.ShopDialogScript.SetShopViewByCategory (curGoalData.GoalPath);

                // A Value of 0 only opens the category. curCategory is read after
                // SetShopViewByCategory, so it reflects GoalPath. Chests use Value directly, while
                // birds and items scroll only when the id resolves in ShopDataManager.
                if (curGoalData.Value > 0) {
                    if (gameScene.ShopDialogScript.curCategory.Equals (ShopDataManager.CATEGORY_CHEST) && curGoalData != null) {
                        gameScene.ShopDialogScript.DisableStaticWidgets ();
                        gameScene.ShopDialogScript.currentGoalItemId = curGoalData.Value.ToString ();
                        gameScene.ShopDialogScript.GoToChestFlingerItem ();
                    } else if (gameScene.ShopDialogScript.curCategory.Equals (ShopDataManager.CATEGORY_ALL_BIRDS)) {
                        ShopBirdData birdData = ShopDataManager.GetInstance ().GetBirdById (curGoalData.Value.ToString ());
                        if (birdData != null) {
                            gameScene.ShopDialogScript.DisableStaticWidgets ();
                            gameScene.ShopDialogScript.currentGoalItemId = birdData.birdId;
                            gameScene.ShopDialogScript.GoToFlingerDogItem ();
                        }
                    } else {
                        ShopItemData itemData = ShopDataManager.GetInstance ().GetItemById (curGoalData.Value.ToString ());
                        if (itemData != null) {
                            gameScene.ShopDialogScript.DisableStaticWidgets ();
                            gameScene.ShopDialogScript.currentGoalItemId = itemData.ItemId;
                            gameScene.ShopDialogScript.GoToFlingerItem ();
                        }
                    }
                }
            }
        } else {
            Util.ShowToastMassage (StringsConstants.friends_cage_warning, Color.white, UtilConstants.TOAST_TIME);
        }
    }

    public void InitImageLoad (GoalData goalData)
    {
        this.downloadImage = true;
        this.goalData = goalData;
    }

    public void ImgDownloadComplete (string path)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // download that finishes after this item is destroyed is ignored.
        if (this == null) {
            return;
        }
        // Falls back to a UITexture on the same object; if there is none, the icon is left
        // unchanged.
        if (IconTexture == null) {
            IconTexture = GetComponent<UITexture> ();
            if (IconTexture == null) {
                return;
            }
        }
        IconTexture.mainTexture = DataLoader.getInstance ().textures [path];
    }

    public void SetGoalItemImage (GoalData goalData)
    {
        // Switches from the sprite icon to the texture icon before queuing the load.
        IconTexture.gameObject.SetActive (true);
        GoalItemimage.gameObject.SetActive (false);
        InitImageLoad (goalData);
    }

    public UIGrid buttonsGrid;
    public GameObject cageInfoContainer;

    public UISprite newIcon;
    public UILabel newLabel;

    public void InitNewIconView (GoalData goalData)
    {
        if ((goalData.newGoal)) {
            newIcon.gameObject.SetActive (true);
        } else {
            newIcon.gameObject.SetActive (false);
        }
    }


    /// <summary>
    /// Inits the goal item with specified goal data.
    /// At first initializes goal texts, payment values, visibility and other variables.
    /// </summary>
    /// <param name="goalData">Goal data.</param>
    public void InitGoalItem (GoalData goalData)
    {
        // Has to run before SetGoShopButtonByType, and before GoToShop, SkipGoal or InitClaim are
        // used, because they all read curGoalData.
        curGoalData = goalData;
        Title.text = goalData.Title;
        claimLabel.text = StringsConstants.claim;
        rewarsLabel.text = StringsConstants.rewards_text;
        showLabel.text = StringsConstants.show;
        newLabel.text = StringsConstants.new_with_exclamation;
        Desc.text = goalData.Description;

        InitNewIconView (goalData);
        // The cage label appears only for goals bound to a cage (Cage not 0), and only once the
        // player has reached the elixir unlock level.
        if (goalData.Cage != 0 && DataManager.GetInstanse().userData.level >= DataManager.GetInstanse().userData.configData.elixirUnlockLevel) {
            cageInfoContainer.SetActive (true);
            // checks whether player has enough ride(cage) in his yard
            if ((DataManager.GetInstanse ().userData.cages.Count) > goalData.Cage - 1) {
                cageInfo.text = DataManager.GetInstanse ().userData.cages [goalData.Cage - 1].name;

            } else {
                cageInfo.text = StringsConstants.room + " " + goalData.Cage;
            }
        } else {
            cageInfoContainer.SetActive (false);
        }
        SetGoalItemImage (goalData);
        SetGoShopButtonByType ();
        // Goals with a nonzero Count show progress such as 3 / 5.
        if (goalData.Count != 0) {
            Value.enabled = true;
            Value.text = goalData.CurCount + " / " + goalData.Count;
        }
        RewardData buttonViewData = null;

        for (int i = 0; i < goalData.GoalReward.Count; i++) {
            buttonViewData = goalData.GoalReward [i];
        }
        // Shows claim button if goal complited
        if (goalData.Status != GoalData.STATUS_COMPLETED && goalData.Count != 0) {
            ClaimBtn.gameObject.SetActive (false);
            if (goalData.Count > 1) {
                Value.gameObject.SetActive (true);
                Value.text = string.Empty + goalData.CurCount + " / " + goalData.Count;
            }
        } else if (goalData.Status == GoalData.STATUS_COMPLETED) {
            ClaimBtn.gameObject.SetActive (true);
            Value.gameObject.SetActive (false);
        } else {
            ClaimBtn.gameObject.SetActive (false);
            Value.gameObject.SetActive (false);
        }
        if (!string.IsNullOrEmpty (goalData.Hint)) {
            Hint.enabled = true;
            Hint.text = StringsConstants.hint_colon + goalData.Hint;
        } else {
            Hint.enabled = false;
        }
        gridView.GetComponent<UIGrid> ().Reposition ();
        // The skip price comes from config rather than from the goal, so every goal costs the same
        // goalSkipFeather.
        SkipPrice = DataManager.GetInstanse ().userData.configData.goalSkipFeather;
        skipPriceLbl.text = SkipPrice.ToString ();
        EventDelegate.Add (GoToItemBtn.GetComponent<UIButton> ().onClick, GoToShop);
        EventDelegate.Add (SkipBtn.onClick, SkipGoal);
        EventDelegate.Add (cageInfoContainer.GetComponent<UIButton>().onClick, GoToCage);
        // Rebuilds the reward tiles and then lays out the buttons grid; RepositionButtonsGrid does
        // nothing when buttonsGrid is unset.
        InitRewardView (goalData.GoalReward);
        RepositionButtonsGrid ();
    }


    public void RepositionButtonsGrid() {
        if (buttonsGrid != null) {
            buttonsGrid.Reposition ();
        }
    }

    IList<QuestReward> questRewardItemList = new List<QuestReward> ();
    public GameObject rewardItemPrefab;

    /// <summary>
    /// Creates the and init reward item.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="index">Index.</param>
    public void CreateRewardItem (RewardData data, int index)
    {
        try {
            // Adds a tile under gridView and keeps it in questRewardItemList. A failure is logged
            // and rethrown, so the remaining rewards in CreateRewardsList are not created. uiGrid
            // has to be set already, as InitRewardView does, for the final Reposition.
            var uiItem = NGUITools.AddChild (gridView, rewardItemPrefab).GetComponent<QuestReward> ();
            uiItem.Init (data);
            questRewardItemList.Add (uiItem);
        } catch (Exception ex) {
            Debug.Log (ex.Message);
            Debug.Log (ex.StackTrace);
            throw(ex);
        }
        uiGrid.Reposition ();
    }

    public UIGrid uiGrid;

    IList<RewardData> rewardDataList = new List<RewardData> ();

    /// <summary>
    /// Inits the reward list for goal.
    /// </summary>
    /// <param name="listData">List data.</param>
    public void InitRewardView (IList<RewardData> listData)
    {
        // Order matters: old tiles are removed first, and uiGrid is fetched before
        // CreateRewardsList because each CreateRewardItem repositions it.
        ClearrewardView ();
        gameScene = GameScene.instance;
        uiGrid = gridView.GetComponent<UIGrid> ();
        rewardDataList = listData;
        CreateRewardsList ();
        uiGrid.Reposition ();
    }

    /// <summary>
    /// Creates the rewards list.
    /// </summary>
    public void CreateRewardsList ()
    {
        for (int i = 0; i < rewardDataList.Count; i++) {
            CreateRewardItem (rewardDataList [i], i);
        }
        uiGrid.Reposition ();
    }

    /// <summary>
    /// Clears the reward view.
    /// </summary>
    public void ClearrewardView ()
    {
        questRewardItemList.Clear ();
        // Always removes child 0 and loops until none remain, so the loop ends only if each
        // NGUITools.Destroy detaches the child at once.
        while (gridView.transform.childCount > 0) {
            Transform _transform = gridView.transform.GetChild (0);
            NGUITools.Destroy (_transform.gameObject);
        }

    }
    /// <summary>
    /// Skips the goal by featherCount. 
    /// Updates goal view if goal was skipped successfully.
    /// </summary>
    public void SkipGoal ()
    {
        // Confirming runs the callback, and cancelling only hides the alert. The message is
        // formatted with SkipPrice.
        DialogManager.GetInstance ().ShowAlertDialog (null, string.Format (StringsConstants.skip_goal_message, SkipPrice), StringsConstants.ok, StringsConstants.cancel, false, delegate() {
            // With too few feathers, the buy-feather dialog opens and the goal is left as it is.
            // Otherwise the goal is marked claimed, the skip action is charged SkipPrice, and the
            // goal is saved and redrawn.
            if (DataManager.GetInstanse ().userData.feather < SkipPrice) {
                DialogManager.GetInstance ().ShowBuyFeatherDialog ();
            } else {
                GoalData goalData = curGoalData;
                goalData.Status = GoalData.STATUS_CLAIMED;
                ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_SKIP_GOAL, SkipPrice);
                DbAdapter.GetInstance ().CreateOrUpdateGoal (goalData);
                UpdateView ();
                DialogManager.GetInstance().HideAlertDialog();
            }
        }, DialogManager.GetInstance().HideAlertDialog);
    }

    public void UpdateView ()
    {
        // Recomputes the current goals first so the dialog is redrawn from fresh data. With no
        // goals dialog, only the manager is updated.
        GoalManager.getInstance ().UpdateCurrentGoals ();
        if (gameScene.goalsDialogScript != null) {
            gameScene.goalsDialogScript.UpdateGoalView (GoalManager.getInstance ().GetCurrentGoals (true));
        }
    }

    public void InitClaim ()
    {
        // Marks the goal claimed before showing the completion dialog and granting rewards, then
        // saves and redraws, so both the stored goal and the refreshed list see the claimed
        // status.
        GoalData goalData = curGoalData;
        goalData.Status = GoalData.STATUS_CLAIMED;
        DialogManager.GetInstance().ShowGoalCompleteDialog(goalData);
        RewardManager.GetInstance().GiveTrueReward(goalData.GoalReward, true, goalData.Title);
        DbAdapter.GetInstance ().CreateOrUpdateGoal (goalData);
        UpdateView ();
    }
}
