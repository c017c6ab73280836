/*
 * Drives the game's menu panel. Awake binds most buttons to handlers that open another dialog or
 * change game mode. Show relabels the buttons and shows or hides some of them by tutorial and view
 * mode. After each visibility change the grid is repositioned so the active buttons close up, and
 * SetMenuSize sizes the background and both colliders from the number of active grid children.
 * ChangeToFriendView and ChangeToUserView switch the first button between a home action and the
 * shop, rebinding its click, and CheckTouch claims a touch only when the menu button itself was
 * hit.
 */
using data;
using DG.Tweening;
using loader;
using manager;
using menuNotifications;
using UnityEngine;
using util;

public class MenuDialog : SemiDialog
{
    public UIButton inventoryBtn;
    public UIButton shopBtn;
    public UIButton cagesBtn;
    public UIButton friendsBtn;
    public UIButton chatBtn;
    public UIButton breedBtn;
    public UIButton petListBtn;
    public UIButton almanacBtn;
    public UIButton newsBtn;
    public UIButton decorBtn;
    public UIGrid buttonsGrid;
    public UISprite background;
    public BoxCollider2D uiCollider;
    public BoxCollider bgCollider { get; set; }

    public Transform menuBtnTransform;
    public UILabel shopLabel;
    public UILabel roomLabel;
    public UILabel friendsLabel;
    public UILabel breedLabel;
    public UILabel moveLabel;
    public UILabel inventoryLabel;
    public UILabel almanacLabel;

    public override void Show(bool isStationary)
    {
        base.Show(isStationary);

        roomLabel.text = StringsConstants.rooms;
        friendsLabel.text = StringsConstants.friends;
        breedLabel.text = StringsConstants.breed;
        moveLabel.text = StringsConstants.move;
        inventoryLabel.text = StringsConstants.inventory;
        almanacLabel.text = StringsConstants.dogs_text;

        // Decor and almanac are hidden in tutorial mode and when viewing a friend's or scout's
        // home. Every other case sets them active again, so a hide from an earlier Show does not
        // carry over.
        if (InputController.GetInstance().isTutorialMode ||
            Global.currentViewMode == Global.ViewMode.viewModeFriend ||
            Global.currentViewMode == Global.ViewMode.viewModeScout)
        {
            decorBtn.gameObject.SetActive(false);
            almanacBtn.gameObject.SetActive(false);
        }
        else
        {
            decorBtn.gameObject.SetActive(true);
            almanacBtn.gameObject.SetActive(true);
        }


        // Only the user's own view labels the first button as shop. Friend and scout views label
        // it home, matching the sprite and handler that ChangeToFriendView sets.
        if (Global.currentViewMode == Global.ViewMode.viewModeUser)
        {
            shopLabel.text = StringsConstants.shop_title;
        }
        else
        {
            shopLabel.text = StringsConstants.home;
        }

        // Repositioning after the SetActive calls lets the grid lay out only the buttons that are
        // now active, without gaps.
        buttonsGrid.Reposition();

        // Both badges are recomputed on every Show, so they reflect state at the moment the menu
        // opens.
        friendsBtn.GetComponent<FriendNotification>().UpdateNotifacationSign();
        almanacBtn.GetComponent<AlmanacNotification>().UpdateNotifacationSign();
    }

    private void Awake()
    {
        // Handlers are bound once here. The chat and breed buttons get none in this method. The
        // shop button's handler is cleared and rebound later by the view-change methods.
        EventDelegate.Add(shopBtn.onClick, ShopBtnClick);

        EventDelegate.Add(almanacBtn.onClick, AlmanacBtnClick);
        EventDelegate.Add(cagesBtn.onClick, CagesBtnClick);
        EventDelegate.Add(friendsBtn.onClick, FriendsBtnClick);
        EventDelegate.Add(petListBtn.onClick, PetListBtnClick);
        EventDelegate.Add(newsBtn.onClick, NewsBtnClick);

        EventDelegate.Add(decorBtn.onClick, DecorBtnClick);
        EventDelegate.Add(inventoryBtn.onClick, InventoryClick);

        stayAfterDialog = false;

        // Cached once here; SetMenuSize fetches it again if it is still null.
        bgCollider = GetComponent<BoxCollider>();
    }

    public void InventoryClick()
    {
        // The shop dialog is shown first so that its script is ready to switch to the inventory
        // tab on the next line.
        DialogManager.GetInstance().ShowShopDialog();
        GameScene.instance.ShopDialogScript.OpenInventory(ShopDataManager.INVENTORY_ITEMS);
    }

    public void HomeClick()
    {
        GameScene.instance.HomeBtnPressed();
    }

    public void AlmanacBtnClick()
    {
        DialogManager.GetInstance().ShowAlmanacDialog(null);
    }

    public void ShopBtnClick()
    {
        DialogManager.GetInstance().ShowShopDialog();
    }

    public void CagesBtnClick()
    {
        GameScene.instance.InitCageCells();
    }

    public void FriendsBtnClick()
    {
        DialogManager.GetInstance().ShowFriendsDialog(true, string.Empty);
    }

    public void ChatBtnClick()
    {
        GameScene.instance.initClanDialog(null);
    }

    public void BreedBtnClick()
    {
        // While breed mode is already active, a toast is shown instead of opening the quest story
        // dialog on its breed tab.
        if (!GameModeManager.instance.IsBreedMode())
        {
            DialogManager.GetInstance().ShowQuestsStoryDialog(false);

            GameScene.instance.questStoryDialog.CheckBreedTab();
            GameScene.instance.questStoryDialog.InitBreedTab();
        }
        else
        {
            Util.ShowToastMassage(StringsConstants.nest_blocked, Color.white, UtilConstants.TOAST_TIME);
        }
    }

    public void PetListBtnClick()
    {
        GameScene.instance.birdListDialog.Show();
    }

    public void NewsBtnClick()
    {
        GameScene.instance.ShowNewsDialog();
    }

    public void DecorBtnClick()
    {
        GameModeManager.instance.SetDecorMode();
    }

    public int GetMenuActiveButtonsCount()
    {
        var activeBtnsCount = 0;

        // Counts direct children of the grid whose own active flag is set (activeSelf), whatever
        // the state of their parents.
        for (var i = 0; i < buttonsGrid.transform.childCount; i++)
        {
            if (buttonsGrid.transform.GetChild(i).transform.gameObject.activeSelf)
            {
                activeBtnsCount++;
            }
        }

        return activeBtnsCount;
    }

    public void SetMenuSize()
    {
        var activeButtonsCount = GetMenuActiveButtonsCount();

        // Each band of three buttons adds 135 to the height: 2 active buttons give 185, 5 give
        // 320, and 8 give 455.
        if (activeButtonsCount <= 3)
        {
            background.height = 185;
        }
        else
        {
            if (activeButtonsCount > 3 && activeButtonsCount <= 6)
            {
                background.height = 320;
            }
            else
            {
                if (activeButtonsCount >= 7)
                {
                    background.height = 455;
                }
            }
        }

        if (bgCollider == null)
        {
            bgCollider = GetComponent<BoxCollider>();
        }

        // Setting the center to half the size puts the box corner at the object's origin, so the
        // box spans the background along the positive axes; the 2D collider gets the same layout
        // through its offset.
        bgCollider.size = background.localSize;
        bgCollider.center = bgCollider.size / 2;

        uiCollider.size = background.localSize;
        uiCollider.offset = uiCollider.size / 2;
    }

    public void SetFriendButtonMode()
    {
        // The friends button shows only once the user's level reaches the friends unlock level.
        // For example, with an unlock level of 5, level 4 hides it and level 5 shows it.
        friendsBtn.gameObject.SetActive(DataManager.GetInstanse().userData.level >= UtilConstants.FRIENDS_BUTTON_LEVEL);
        buttonsGrid.Reposition();
    }

    public void SetCageButtonMode()
    {
        // The cages button shows at or above its unlock level, and in any view other than the
        // user's own whatever the level.
        cagesBtn.gameObject.SetActive(DataManager.GetInstanse().userData.level >= UtilConstants.CAGES_BUTTON_LEVEL ||
                                      Global.currentViewMode != Global.ViewMode.viewModeUser);
        buttonsGrid.Reposition();
    }

    public void SetChatButtonMode()
    {
        DisableChatButton();
    }

    public void BlockButtonsByLevel()
    {
        if (GameScene.instance == null) GameScene.instance = GameScene.instance;

        // Only the chat and news states are refreshed here.
        SetChatButtonMode();
        SetNewsButtonMode();
    }

    /// <summary>
    /// The news badge shows while the newest news (the first) came after the last ones read.
    /// </summary>
    public void SetNewsButtonMode()
    {
        var news = NewsManager.GetInstance().allNews;
        // An empty news list keeps the badge hidden. Only the first entry is compared with the
        // stored date.
        GameScene.instance.newsInfoBg.gameObject.SetActive(news.Count > 0 && news[0].dateReleased > PreferenceManager.getInstance().GetPLastNewsReleaseedDate());
    }

    public void EnableShopBtn()
    {
        shopBtn.enabled = true;
    }

    public void DisableShopBtn()
    {
        if (!ShopDataManager.IsInitialized)
        {
            shopBtn.enabled = false;
        }
    }

    public void DisableChatButton()
    {
        // Closing an open chat also re-enables the settings and news buttons before both chat
        // buttons are hidden.
        if (GameScene.instance.chatScript.isOpen)
        {
            GameScene.instance.chatScript.Close();
            GameScene.instance.settingsBtn.enabled = true;
            newsBtn.enabled = true;
        }

        GameScene.instance.chatButton.gameObject.SetActive(false);
        chatBtn.gameObject.SetActive(false);
        buttonsGrid.Reposition();
    }

    public void EnableChatButton()
    {
        // The menu's chat button returns only in the user's own view, while the scene's chat
        // button is shown in any view.
        if (Global.currentViewMode == Global.ViewMode.viewModeUser)
        {
            chatBtn.gameObject.SetActive(true);
            buttonsGrid.Reposition();
        }

        GameScene.instance.chatButton.gameObject.SetActive(true);
    }

    public void ChangeToFriendView()
    {
        shopBtn.normalSprite = "homeBtn";
        shopBtn.pressedSprite = "homeBtn";

        shopLabel.text = StringsConstants.home;

        // Clearing before adding leaves HomeClick as the only handler, so the shop no longer opens
        // from this button.
        shopBtn.onClick.Clear();
        EventDelegate.Add(shopBtn.onClick, HomeClick);

        // A friend's view keeps only the buttons not switched off here and regrouped below.
        petListBtn.gameObject.SetActive(false);
        almanacBtn.gameObject.SetActive(false);
        chatBtn.gameObject.SetActive(false);
        decorBtn.gameObject.SetActive(false);

        inventoryBtn.gameObject.SetActive(false);

        if (newsBtn != null)
        {
            newsBtn.gameObject.SetActive(false);
        }

        buttonsGrid.Reposition();
    }

    public void ChangeToUserView()
    {
        shopBtn.normalSprite = "shopBtn";
        shopBtn.pressedSprite = "shopBtn";

        shopLabel.text = StringsConstants.shop_title;

        shopBtn.onClick.Clear();
        // The shop handler replaces HomeClick, undoing ChangeToFriendView.
        EventDelegate.Add(shopBtn.onClick, ShopBtnClick);

        // The pet list and news buttons stay hidden in the user view as well.
        petListBtn.gameObject.SetActive(false);
        chatBtn.gameObject.SetActive(true);
        decorBtn.gameObject.SetActive(true);
        almanacBtn.gameObject.SetActive(true);

        inventoryBtn.gameObject.SetActive(true);

        if (newsBtn != null)
        {
            newsBtn.gameObject.SetActive(false);
        }

        buttonsGrid.Reposition();
    }

    public override bool CheckTouch(Vector2 touchPosition, RaycastHit[] worldHits, RaycastHit[] uiHits)
    {
        // Only the menu button's own transform counts as a hit; other UI colliders are ignored.
        foreach (var t in uiHits)
        {
            if (t.collider.transform == menuBtnTransform)
            {
                return true;
            }
        }

        return false;
    }
}
