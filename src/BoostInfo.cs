/*
 * Shows one grid row per club level, each listing that level's first boost. Rows are instantiated
 * only on the first InitBoostInfoDialog call. Later calls reuse them by index, so they expect no
 * more levels than the first call had.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using data;

public class BoostInfo : MonoBehaviour
{
	public GameObject uiGrid;

	public GameObject boostItemPrefab;

	private ClanBoostItem clanBoostItem;

	public UILabel title;

	public UIButton backBtn;

	private IList<GameObject> boostsItemList = new List<GameObject>();

	/// <summary>
	/// Cleared by CreateBoostItems, so later initialisations skip instantiation.
	/// </summary>
	private bool firstTime = true;

	private void Start()
	{
	}

	public void CreateBoostItems(int goalsItemsCount)
	{
		for (int i = 0; i < goalsItemsCount; i++)
		{
			boostsItemList.Add(NGUITools.AddChild(uiGrid, boostItemPrefab));
		}
		firstTime = false;
	}

	public void InitBoostInfoDialog(IList<ClanLevelData> clanLevelDataList, int curClanLevel)
	{
		if (firstTime)
		{
			CreateBoostItems(clanLevelDataList.Count);
		}
		for (int i = 0; i < clanLevelDataList.Count; i++)
		{
			clanBoostItem = boostsItemList[i].GetComponent<ClanBoostItem>();
			// Only the first boost of each level is shown; a level with an empty ClanBoostsList
			// throws here.
			ClubBoostData boostData = clanLevelDataList[i].ClanBoostsList[0];
			try
			{
				clanBoostItem.InitClanBoostItem(boostData, clanLevelDataList[i].Level, curClanLevel);
			}
			catch (Exception ex)
			{
				Debug.Log(ex.Message);
				Debug.Log(ex.StackTrace);
				throw ex;
			}
		}
		title.text = StringsConstants.club_levels_benefits;
		uiGrid.GetComponent<UIGrid>().Reposition();
	}
}
