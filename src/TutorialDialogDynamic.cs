/*
 * Builds a horizontal strip of tutorial cards from NewsData, one card per tutorialCards, each with
 * its text and an image path and URL built from the news id. Cards are spaced one item width
 * apart, and MoveRight and MoveLeft slide the whole strip by that width. Each rebuild clears the
 * old cards first. The first call also caches the scene, the card width and the prefab.
 */
using System;
using data;
using UnityEngine;
using System.Collections.Generic;

public class TutorialDialogDynamic : Dialog
{
	public GameObject tutorialObjects;

	private GameObject tutorialPrefab;

	private float itemWidth;

	private NewsData newsData;

	private IList<DynamicTutorialItem> dynamicTutorialItemList = new List<DynamicTutorialItem>();

	private IList<GameObject> tutorialObjectList = new List<GameObject>();

	private bool firstTime = true;

	public TutorialDialogDynamic()
	{
	}

	public void CreateTutorialItem(NewsData newsData, int index)
	{
		try
		{
			DynamicTutorialItem tutorialItem = NGUITools.AddChild(tutorialObjects, tutorialPrefab).GetComponent<DynamicTutorialItem>();
			tutorialObjectList.Add(tutorialItem.gameObject);
			// Image file names are one-based, so card index 0 uses "1.png".
			tutorialItem.InitTutorialItem(newsData.texts[index], util.UtilConstants.NEWS_PATH + "/" + newsData.id, util.UtilConstants.NEWS_URL + newsData.id + "/" + (index + 1) + ".png", index);
			dynamicTutorialItemList.Add(tutorialItem);
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			Debug.Log(e.StackTrace);
			// Logs the error, then passes the exception on, which stops the rest of the build.
			throw e;
		}
	}

	public void InitDynamicTutorialDialog(NewsData newsData)
	{
		// With no cards nothing is rebuilt, and any previous cards remain.
		if (newsData.tutorialCards == 0)
		{
			return;
		}
		if (firstTime)
		{
			firstTime = false;
			this.gameScene = GameScene.instance;
			// The card width is the world-space width of one third of the screen, measured between
			// two points on the plane at 0.
			Vector2 vector = util.Util.GetWorldPositionOnPlane(new Vector2(Screen.width / 3, Screen.height / 3), 0) - util.Util.GetWorldPositionOnPlane(Vector2.zero, 0);
			itemWidth = vector.x;
			tutorialPrefab = Resources.Load("Prefabs/Dynamic Tutorial Item") as GameObject;
		}

		this.newsData = newsData;

		this.ClearDialog();
		this.CreateDynamicTutorialList(newsData);

		// Each card is placed one width right of the previous card at the same height. Card 0
		// keeps its prefab position.
		for (int i = 1; i < newsData.tutorialCards; i++)
		{
			tutorialObjectList[i].transform.position = new Vector2(tutorialObjectList[i - 1].transform.position.x + itemWidth, tutorialObjectList[i - 1].transform.position.y);
		}

		// Strip x goes back to 0, so the first card is in view after a rebuild.
		tutorialObjects.transform.localPosition = new Vector3(0, tutorialObjects.transform.localPosition.y, tutorialObjects.transform.localPosition.z);
	}

	public void CreateDynamicTutorialList(NewsData newsData)
	{
		for (int i = 0; i < newsData.tutorialCards; i++)
		{
			this.CreateTutorialItem(newsData, i);
		}

		if (dynamicTutorialItemList.Count == 0)
		{
			return;
		}

		// The first card has no left button, and the last card swaps right and skip for finish.
		// With one card, both rules apply to it.
		dynamicTutorialItemList[0].leftBtn.gameObject.SetActive(false);
		int last = dynamicTutorialItemList.Count - 1;
		dynamicTutorialItemList[last].rightBtn.gameObject.SetActive(false);
		dynamicTutorialItemList[last].skipBtn.gameObject.SetActive(false);
		dynamicTutorialItemList[last].finishBtn.gameObject.SetActive(true);
	}

	public void ClearDialog()
	{
		dynamicTutorialItemList.Clear();
		tutorialObjectList.Clear();

		while (tutorialObjects.transform.childCount > 0)
		{
			NGUITools.Destroy(tutorialObjects.transform.GetChild(0).gameObject);
		}
	}

	public void Show(bool isFirstTime = false)
	{
		base.Show();
		base.gameObject.transform.localScale = new Vector3(1, 1, 1);
	}

	public void MoveRight()
	{
		// A relative move that shifts the strip left by one card, bringing the next card into
		// view.
		iTween.MoveAdd(tutorialObjects, iTween.Hash("x", - itemWidth, "time", 0.4));
	}

	public void MoveLeft()
	{
		iTween.MoveAdd(tutorialObjects, iTween.Hash("x", itemWidth, "time", 0.4));
	}

	public void CloseDialog()
	{
		this.Hide();
	}

	public override void Hide()
	{
		base.Hide();

        if (!DataManager.GetInstanse().userData.hasGiftBox)
        {
        }
    }

	public override void TweenDialog()
	{
	}
}
