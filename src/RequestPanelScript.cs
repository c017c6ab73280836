/*
 * Lists friend requests in an NGUI grid. InitRequestView toggles the empty-state container,
 * destroys the old rows and adds one prefab row per request. It initialises each row with its data
 * and index before repositioning the grid.
 */
using System;
using System.Collections.Generic;
using data;
using loader;
using UnityEngine;

public class RequestPanelScript : MonoBehaviour
{
	public GameObject noRequestsContainer;

	public UILabel noRequestsLabel;

	public GameObject gridView;

	public GameObject requestItemPrefab;

	private UIGrid uiGrid;

	/// <summary>
	/// Holds the row objects in creation order, so index i matches requestDataList[i] right after
	/// InitRequestView.
	/// </summary>
	private IList<GameObject> requestItemList = new List<GameObject>();

	private RequestItem requestItem;

	private bool firstTime = true;

	public UIPanel gridPanel;

	private void Start()
	{
	}

	public void ShowNorequests()
	{
		noRequestsContainer.SetActive(true);
	}

	public void HideNorequests()
	{
		noRequestsContainer.SetActive(false);
	}

	public void CreateRequestItems(int requestItemsCount)
	{
		uiGrid = gridView.GetComponent<UIGrid>();
		for (int i = 0; i < requestItemsCount; i++)
		{
			requestItemList.Add(NGUITools.AddChild(gridView, requestItemPrefab));
		}
	}

	public void InitRequestView(IList<FriendRequestData> requestDataList)
	{
		noRequestsLabel.text = StringsConstants.dont_have_requests_for_now;
		InitEmptyView(requestDataList);
		ClearView();
		CreateRequestItems(requestDataList.Count);
		for (int i = 0; i < requestItemList.Count; i++)
		{
			requestItem = requestItemList[i].GetComponent<RequestItem>();
			FriendRequestData data = requestDataList[i];
			try
			{
				requestItem.InitRequestItem(data, i);
			}
			catch (Exception ex)
			{
				Debug.Log(ex.Message);
				Debug.Log(ex.StackTrace);
				// The error is logged and rethrown, so one bad entry stops the remaining rows from
				// being set up and the grid is not repositioned.
				throw ex;
			}
		}
		uiGrid.Reposition();
	}

	/// <summary>
	/// Takes the row object itself. The remaining rows keep the index they were given at init.
	/// </summary>
	public void RemoveRequestItemByIndex(GameObject requestItem)
	{
		requestItemList.Remove(requestItem);
		NGUITools.Destroy(requestItem);
		RepositionGrid();
	}

	public void ResetGridPosition()
	{
		gridPanel.GetComponent<UIScrollView>().ResetPosition();
	}

	public void RepositionGrid()
	{
		if (uiGrid != null)
		{
			uiGrid.Reposition();
		}
	}

	public void InitEmptyView(IList<FriendRequestData> requestDataList)
	{
		if (requestDataList == null || requestDataList.Count == 0)
		{
			ShowNorequests();
		}
		else
		{
			HideNorequests();
		}
	}

	public void ClearView()
	{
		requestItemList.Clear();
		// The loop relies on each destroy detaching the child from gridView at once; otherwise
		// childCount would never drop.
		while (gridView.transform.childCount > 0)
		{
			NGUITools.Destroy(gridView.transform.GetChild(0).gameObject);
		}
	}

	private void Update()
	{
	}
}
