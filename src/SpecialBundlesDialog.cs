/*
 * Lists special bundle offers in a scrollable grid. Show resets the scroll, reads the offer list
 * from SpecialOfferManager and rebuilds the grid; UpdateBundlesView rebuilds it again only while
 * the dialog is open. Each rebuild runs ClearView, then CreateBudnles to clone one prefab per
 * offer under gridView, then gives each clone the OfferData at the same index in bundlesItemList,
 * and finally repositions the UIGrid. An empty list shows the empty container instead of items.
 */
using System;
using System.Collections.Generic;
using manager;
using data;
using UnityEngine;

public class SpecialBundlesDialog : Dialog
{
	public UILabel title;
	
	public UIButton closeBtn;

	public GameObject gridView;

	public GameObject bundleItemPrefab;
	private UIGrid uiGrid;

	public UIWidget background;

	private SpecialBundleItem bundleItem;

	public GameObject emptyContainer;
	public UILabel emptyLabel;
	public SpecialBundlesDialog()
	{
	}

	/// <summary>
	/// Holds the clones in the same order as the offer list, so index i here belongs to offer i.
	/// </summary>
	private IList<GameObject> bundlesItemList = new List<GameObject>();

	public UIPanel gridPanel;

	private void Start()
	{		
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
	}

	public override void Show()
	{
		base.Show();

		ResetGridPosition();

		InitSpecialBundleView(SpecialOfferManager.GetInstance().offerDataList);

		EventDelegate.Add(closeBtn.onClick, new EventDelegate.Callback(this.Hide));
	}

	public void ResetGridPosition()
	{
		gridPanel.GetComponent<UIScrollView>().ResetPosition();
	}

	public void InitSpecialBundleView(IList<OfferData> specialBundleDataList)
	{			
		title.text = StringsConstants.special_bundle;
		emptyLabel.text = StringsConstants.empty_goals_text;
		// A count of zero shows the empty placeholder. The grid is still cleared below, so items
		// from a previous list disappear.
		if(specialBundleDataList.Count <= 0)
		{
			emptyContainer.gameObject.SetActive(true);
		}
		else
		{
			emptyContainer.gameObject.SetActive(false);
		}

		ClearView();
		CreateBudnles(specialBundleDataList.Count);

		for (int i = 0; i < specialBundleDataList.Count; i++)
		{
			bundleItem = bundlesItemList[i].GetComponent<SpecialBundleItem>();
			OfferData offerData = specialBundleDataList[i];

			try
			{
                bundleItem.InitBundleItem(offerData);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e.Message);
				UnityEngine.Debug.Log(e.StackTrace);
				// Logs the failing offer's message and stack trace, then passes the exception on.
				// This stops the loop, so later items stay uninitialised and the grid is not
				// repositioned.
				throw e;
			}
		}
		uiGrid.Reposition();
	}

	public void UpdateBundlesView(IList<OfferData> specialBundleDataList)
	{
		ResetGridPosition();
		// While the dialog is closed, only the scroll position is reset. The items stay as they
		// were until the next Show.
		if (IsOpen)
		{
			ClearView();

			CreateBudnles(specialBundleDataList.Count);

			for (int i = 0; i < bundlesItemList.Count; i++)
			{
				bundleItem = bundlesItemList[i].GetComponent<SpecialBundleItem>();
				OfferData offerData = specialBundleDataList[i];

				try
				{
					bundleItem.InitBundleItem(offerData);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.Log(e.Message);
					UnityEngine.Debug.Log(e.StackTrace);
					throw e;
				}
			}
			uiGrid.Reposition();
		}
		else
		{
			
		}
	}

	public void CreateBudnles(int offersCount)
	{
		// Cached here because this is the first grid call in every rebuild, and Reposition relies
		// on it.
		uiGrid = gridView.GetComponent<UIGrid>();

		for(int i = 0; i < offersCount; i++)
		{
			bundlesItemList.Add(NGUITools.AddChild(gridView, bundleItemPrefab));
		}
	}

	public void ClearView()
	{
		bundlesItemList.Clear();

		// Keeps removing child 0 until none remain. The loop ends only because each destroy takes
		// the child off the grid at once.
		while(gridView.transform.childCount > 0)
		{
			NGUITools.Destroy(gridView.transform.GetChild(0).gameObject);
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
