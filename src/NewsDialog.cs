/*
 * Fills a grid with news items from NewsManager the first time the dialog is shown; later shows
 * keep the items built then and only reposition the grid. Each show also stores the first news
 * item's release date as the last one read and hides the scene's news badge, which
 * MenuDialog.SetNewsButtonMode shows again when newer news arrives.
 */
using System;
using System.Collections.Generic;
using data;
using UnityEngine;
using util;

public class NewsDialog : Dialog
{
    private UIGrid uiGrid;
    public GameObject gridView;
    public GameObject newsItemPrefab;
    private NewsItem newsItem;
    public GameObject gridPanel;
    public UILabel title;

    private IList<NewsItem> newsItemList = new List<NewsItem>();
    private IList<NewsData> newsList = new List<NewsData>();

    private bool isFirstTime = true;

    public override void Show()
    {
        base.Show();

        InitNewsDialog(manager.NewsManager.GetInstance().allNews);
        HideNotificationIcon();

        title.text = StringsConstants.pet_news;

    }

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }

    public void CreateNewsItem(NewsData data, int index)
    {
        try
        {
            var obj = NGUITools.AddChild(gridView, newsItemPrefab);
            var item = obj.GetComponent<NewsItem>();
            item.InitNewsItem(data);
            newsItemList.Add(item);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);

            throw e;
        }

        // The grid is repositioned after each item is added, so the layout stays current while the
        // list is being built.
        uiGrid.Reposition();
    }

    public void InitNewsDialog(IList<NewsData> newsData)
    {        
        // Only the first call caches the scene, the grid and the news list and builds the items;
        // later calls ignore the passed list.
        if (isFirstTime)
        {
            gameScene = GameScene.instance;
            uiGrid = gridView.GetComponent<UIGrid>();
            newsList = newsData;
            CreateNewsList();

            isFirstTime = false;
        }
                
        uiGrid.Reposition();
    }

    public void CreateNewsList()
    {
        for (var i = 0; i < newsList.Count; i++)
        {
            CreateNewsItem(newsList[i], i);
        }
    }

    public void HideNotificationIcon()
    {
        // Requires InitNewsDialog to have run, since gameScene is set there; Show calls the two in
        // that order. Nothing changes when the list is empty.
        if (newsList.Count > 0)
        {
            manager.PreferenceManager.getInstance().SetLastNewsReleasedDate(newsList[0].dateReleased);

            gameScene.newsInfoBg.gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
