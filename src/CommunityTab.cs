/*
 * Runs the community tab: it fetches either random users or users matching a name, then rebuilds a
 * grid with one friend item per returned user. Each item is marked as an existing friend or a
 * request target. Network callbacks are moved onto the main thread before any UI is touched.
 * SetItems creates and initialises the items, hides the loading screen and restores the scroll
 * panel to the position captured in Start. The item list, the data list and the grid children are
 * cleared before every rebuild, so indices line up with the response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using util;
using manager;
using data;
using System;

public class CommunityTab : MonoBehaviour {

    public UIInput input;
    public UILabel inputLabel;

    public UIPanel communityPanel;
    private GameScene gameScene;

    public GameObject gridView;
    public GameObject friendItemPrefab;
    private IList<GameObject> friendItemList = new List<GameObject>();
    private IList<FriendData> friendsData = new List<FriendData>();
    private IList<FriendData> userFriends = new List<FriendData>();

    private UIGrid uiGrid;
    FriendItem friendItem;

    private bool isFirstTime = true;

    private string searchName;

    private Vector3 panelDefaultPosition;
    private Vector2 panelDefaultOffset;

    public UILabel searchLabel;

    void Start() {
        // Captured once so that every rebuilt list can scroll back to the top.
        panelDefaultPosition = communityPanel.gameObject.transform.localPosition;
        panelDefaultOffset = communityPanel.clipOffset;
    }

    public void CreateCommunityItems(int CommunityItemsCount) {      
        for (int i = 0; i < CommunityItemsCount; i++) {
            friendItemList.Add(NGUITools.AddChild(gridView, friendItemPrefab));            
        }        
    }

    public void InitCommunityView(string friendName = null) {
        // The scene and grid references are looked up only on the first call.
        if (isFirstTime) {
            gameScene = GameScene.instance;
            uiGrid = gridView.GetComponent<UIGrid>();
            isFirstTime = false;
        }
        // The user's friend list is read here and used by IsUserFriend for every item in the next
        // response.
        userFriends = DataManager.GetInstanse().userData.friendsDataList;
        friendItemList.Clear();
        friendsData.Clear();
        ClearView();
        // No name means a random-users request; otherwise the name is put into the input field and
        // searched instead.
        if (friendName == null) {
            input.value = string.Empty;
            DialogManager.GetInstance().ShowLoadingScreen();

            HttpClientManager.RequestObject reqObj = new HttpClientManager.RequestObject();
            reqObj.onSuccess += GetUsersSuccess;
            HttpClientManager.getInstance().GetRandomUsers(reqObj);
        } else {
            input.value = friendName;
            SearchUser();
        }
        searchLabel.text = StringsConstants.search;
        inputLabel.text = StringsConstants.search_for_friends;
    }


    public void GetUsersSuccess(System.Object jsonObject) {
        // Unity objects may only be changed on the main thread, so the response is handed to
        // GameScene before SetItems runs.
        gameScene.RunOnMainThread(delegate() {
            SetItems(jsonObject);
        });
    }




    public void SetItems(System.Object jsonObject) {
        IDictionary jsonDict = (IDictionary)jsonObject;
        // Expects a dictionary whose "users" entry is a List of objects; any other shape throws on
        // the casts.
        IList users = (List<System.Object>)jsonDict["users"];
        
        // Items are created fresh after clearing, so friendItemList[i] belongs to users[i].
        CreateCommunityItems(users.Count);

        uiGrid.Reposition();

        for (int i = 0; i < users.Count; i++) {
            friendItem = friendItemList[i].GetComponent<FriendItem>();
            FriendData friendData = new FriendData((IDictionary)users[i]);
            friendsData.Add(friendData);
            try {
                friendItem.InitFriendItem(friendData, i);
                if (IsUserFriend(friendData)) {
                    friendItem.ShowFriendView();
                } else {
                    friendItem.ShowRequestsView();
                }
            }
            catch (Exception ex) {
                Debug.Log(ex.Message);
                Debug.Log(ex.StackTrace);
                // Logs the failure before rethrowing; the rethrow leaves the loop, so
                // HideLoadingScreen below is not reached.
                throw ex;
            }
        }
        DialogManager.GetInstance().HideLoadingScreen();
        EnableTouches();

        this.communityPanel.clipOffset = panelDefaultOffset;
        this.communityPanel.gameObject.transform.localPosition = panelDefaultPosition;
    }

    public void EnableTouches() {        
    }

    public bool IsUserFriend(FriendData frData) {
        // Linear match on Id against the friend list loaded in InitCommunityView.
        for (int i = 0; i < userFriends.Count; i++) {
            if (userFriends[i].Id == frData.Id) {
                return true;
            }
        }
        return false;
    }

    public void SearchUser() {        
        searchName = input.value;        
        DialogManager.GetInstance().ShowLoadingScreen();

        HttpClientManager.RequestObject reqObj = new HttpClientManager.RequestObject();
        reqObj.onSuccess += SearchingSuccess;
        HttpClientManager.getInstance().SearchNeighborByName(searchName, reqObj);
    }

    public void SearchingSuccess(System.Object jsonObject) {
        gameScene.RunOnMainThread(delegate() {
            SearchResult(jsonObject);
        });
    }

    public void SearchResult(System.Object jsonObject) {
        friendItemList.Clear();
        friendsData.Clear();
        ClearView();
        SetItems(jsonObject);
    }


    public void ClearView() {
        // The loop ends because NGUITools.Destroy detaches each child from its parent before
        // destroying it, so childCount drops on every pass.
        while (gridView.transform.childCount > 0) {
            NGUITools.Destroy(gridView.transform.GetChild(0).gameObject);
        }
    }


}
