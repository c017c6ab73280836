/*
 * Lists the player's pets in a sorted grid with male and female totals. The first Show builds the
 * grid once, and later calls add, remove, rename, re-age or refresh single rows matched by
 * userBirdId. Every mutator returns early until the dialog has been initialised. Rows are named
 * from the zero-padded species and a running counter, so the grid's alphabetic sorting groups them
 * by species and then by creation order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using data;

public class BirdListDialog : Dialog
{
	private UIGrid uiGrid;

	public GameObject gridView;

	public GameObject birdListItemPrefab;

	public GameObject scrollViewObject;

	/// <summary>
	/// Set once in InitBirdListDialog; until then every mutator and counter method returns without
	/// doing anything.
	/// </summary>
	private bool wasInited;

	private int currentGiftsCount;

	private BirdListItem birdListItem;

	public UILabel noBirdsLabel;

	/// <summary>
	/// Incremented for each created row and reset only in ClearView, which keeps row names unique
	/// within one build.
	/// </summary>
	private int itemsCounter;

	private int maleCount;

	private int femaleCount;

	public UILabel maleCountLabel;

	public UILabel femaleCountLabel;

	public UILabel title;

	private IList<BirdListItem> birdListItemList = new List<BirdListItem>();

	private IList<DogAI> birdList = new List<DogAI>();

	public override void Show()
	{
		base.Show();
		// Must come before Reposition, because uiGrid is assigned only inside InitBirdListDialog.
		if (!wasInited)
		{
			InitBirdListDialog(DataManager.GetInstanse().birdObjects);
		}
		uiGrid.Reposition();
		UpdateBirdListTimer();
		SetNoBirdsLabel();
		SetGenderCount();
		ResetGridPosition();
		title.text = StringsConstants.pet_list;
	}

	public override void Hide()
	{
		base.Hide();
		// SetGenderCount recounts from zero anyway, so these resets only matter between Hide and
		// the next Show.
		maleCount = 0;
		femaleCount = 0;
	}

	public void SetNoBirdsLabel()
	{
		if (wasInited)
		{
			if (DataManager.GetInstanse().birdObjects.Count > 0)
			{
				noBirdsLabel.gameObject.SetActive(false);
			}
			else
			{
				noBirdsLabel.gameObject.SetActive(true);
			}
		}
	}

	public void SetGenderCount()
	{
		if (!wasInited)
		{
			return;
		}
		femaleCount = 0;
		maleCount = 0;
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			// Any gender value other than BirdData.female is counted as male.
			if (birdListItemList[i].birdData.gender == BirdData.female)
			{
				femaleCount++;
			}
			else
			{
				maleCount++;
			}
		}
		maleCountLabel.text = maleCount.ToString();
		femaleCountLabel.text = femaleCount.ToString();
	}

	public void CreateBirdListItem(DogAI birdController)
	{
		if (!wasInited)
		{
			return;
		}
		try
		{
			BirdListItem component = NGUITools.AddChild(gridView, birdListItemPrefab).GetComponent<BirdListItem>();
			component.InitBirdListItem(birdController);
			GameObject gameObject = component.gameObject;
			// For example, specie "7" with counter 12 gives "00007" + "00012" = "0000700012". A
			// specie that does not parse as an int throws, is logged, is rethrown, and skips the
			// Reposition below.
			string text = int.Parse(birdController.dogData.specie).ToString("00000");
			gameObject.name = text + (itemsCounter++).ToString("00000");
			birdListItemList.Add(component);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			Debug.Log(ex.StackTrace);
			throw ex;
		}
		gridView.GetComponent<UIGrid>().Reposition();
	}

	public void RemoveBirdListItem(DogAI bc)
	{
		if (!wasInited)
		{
			return;
		}
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			BirdListItem birdListItem = birdListItemList[i];
			if (birdListItem.birdController.dogData.userBirdId.Equals(bc.dogData.userBirdId))
			{
				// The loop breaks right after Remove, so the shift in indices does not matter;
				// only the first matching row is removed.
				birdListItemList.Remove(birdListItem);
				NGUITools.Destroy(birdListItem.gameObject);
				uiGrid.Reposition();
				scrollViewObject.GetComponent<UIScrollView>().panel.Invalidate(true);
				break;
			}
		}
	}

	public void ChangeItemAge(DogAI bc)
	{
		if (!wasInited)
		{
			return;
		}
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			BirdListItem birdListItem = birdListItemList[i];
			if (birdListItem.birdController.dogData.userBirdId.Equals(bc.dogData.userBirdId))
			{
				birdListItem.ChangeAge(bc.dogData);
				break;
			}
		}
	}

	public void UpdateGrow()
	{
		if (!wasInited)
		{
			return;
		}
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			birdListItemList[i].UpdateGrow();
		}
	}

	public void UpdateBirdListTimer()
	{
		if (!wasInited)
		{
			return;
		}
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			birdListItemList[i].UpdateTimer();
		}
	}

	public void InitBirdListDialog(IList<GameObject> listData)
	{
		if (!wasInited)
		{
			wasInited = true;
			gameScene = GameScene.instance;
			uiGrid = gridView.GetComponent<UIGrid>();
			uiGrid.sorting = UIGrid.Sorting.Alphabetic;
			CreateBirdsList();
		}
	}

	public void CreateBirdsList()
	{
		currentGiftsCount = birdList.Count;
		for (int i = 0; i < birdList.Count; i++)
		{
			CreateBirdListItem(birdList[i]);
		}
	}

	public void ClearView()
	{
		// Resets the tracking list and counter, then destroys grid children one at a time from
		// index 0 until none remain.
		birdListItemList.Clear();
		itemsCounter = 0;
		while (gridView.transform.childCount > 0)
		{
			NGUITools.Destroy(((Component)gridView.transform.GetChild(0)).gameObject);
		}
	}

	/// <summary>
	/// Rebuilds every row from birdList, and only after initialisation.
	/// </summary>
	public void UpdateObjects()
	{
		if (wasInited)
		{
			ClearView();
			CreateBirdsList();
		}
	}

	public void BirdRename(DogAI bc)
	{
		if (!wasInited)
		{
			return;
		}
		for (int i = 0; i < birdListItemList.Count; i++)
		{
			BirdListItem birdListItem = birdListItemList[i];
			if (birdListItem.birdController.dogData.userBirdId.Equals(bc.dogData.userBirdId))
			{
				birdListItem.UpdateBirdNameInView();
				break;
			}
		}
	}

	public void ResetGridPosition()
	{
		scrollViewObject.GetComponent<UIScrollView>().ResetPosition();
	}
}
