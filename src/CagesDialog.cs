using System.Collections.Generic;
using data;
using UnityEngine;

/// <summary>
/// The room list: a cell for each of the rooms, then one to buy the next kind of room and the
/// locked kinds after it.
/// </summary>
public class CagesDialog : Dialog
{
	/// <summary>
	/// The dog that the room switch list moves to another room.
	/// </summary>
	public static BirdData dogData;

	public UIGrid uiGrid;
	public GameObject cageCellPrefab;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	/// <summary>
	/// A room list's cell for the room at index i, with its name, level and dogs (cage null: a kind
	/// of room not bought yet), and no collect, move or buy part.
	/// </summary>
	public static CageCell AddCell(UIGrid grid, GameObject prefab, int i, CageData cage, bool isCurrent)
	{
		CageCell cell = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<CageCell>();
		cell.name = "Cage " + i;
		cell.index = i;
		cell.initCageCell();
		cell.curRuumBg.gameObject.SetActive(isCurrent);
		cell.collectBtn.gameObject.SetActive(false);
		cell.HideMoveContainer();
		cell.HideAddRoomContainer();
		if (cage != null)
		{
			cell.setCageName(cage.name);
			cell.ShowCageLevel(cage.level);
			cell.SetBirdCountLabel(cage.getBirdCount() + "/" + DataManager.GetInstanse().GetCageUpgradeData(cage.level, cage.cageId).petCount);
		}
		return cell;
	}

	/// <summary>
	/// Lists the rooms; isUserCages is false for a friend's rooms, which get no cells to buy.
	/// </summary>
	public void InitView(IList<CageData> cages, bool isUserCages, int userLevel, int curCage, int cageKindsCount)
	{
		NGUITools.DestroyChildren(uiGrid.transform);
		List<CageLevelData> kinds = DataManager.GetInstanse().userData.configData.cageLevelsList;
		int count = isUserCages ? System.Math.Max(cages.Count, cageKindsCount) : cages.Count;
		for (int i = 0; i < count; i++)
		{
			CageCell cell = AddCell(uiGrid, cageCellPrefab, i, i < cages.Count ? cages[i] : null, i == curCage);
			if (i < cages.Count)
			{
				cell.InitTextures(!isUserCages);
				cell.GoContainer.SetActive(i != curCage);
				cell.canUpdate = isUserCages;
				EventDelegate.Add(cell.cageBtn.onClick, cell.SwitchCageOnClick);
				// The first room is the default one; any other can take its place.
				cell.setDefaultBtn.gameObject.SetActive(isUserCages && i > 0);
				EventDelegate.Add(cell.setDefaultBtn.onClick, cell.SetDefaultCage);
			}
			else
			{
				cell.HideTexturesContainer();
				cell.HideGoContainer();
				cell.HideCageLevel();
				cell.setDefaultBtn.gameObject.SetActive(false);
				cell.cagesConfig = kinds[i];
				cell.price = kinds[i].price;
				cell.level = kinds[i].level;
				if (userLevel < cell.level)
				{
					cell.setLockedLevel(cell.level);
				}
				// Only the next kind of room can be bought (ShowDialog checks the level).
				if (i == cages.Count)
				{
					cell.cageBuyPrice.text = cell.price.ToString();
					cell.ShowAddRoomContainer();
					EventDelegate.Add(cell.cageBtn.onClick, cell.ShowDialog);
				}
			}
		}
		uiGrid.Reposition();
	}
}
