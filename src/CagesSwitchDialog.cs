using System.Collections.Generic;
using data;
using UnityEngine;

/// <summary>
/// Lists the player's rooms to move a dog, the puppy in the basket or the room item shown last
/// (no dog) into another one: a cell for each room, the current one without a move button.
/// </summary>
public class CagesSwitchDialog : Dialog
{
	public UILabel titleLabel;
	public UIGrid uiGrid;
	public GameObject cageCellPrefab;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public void InitSwitchCageView(IList<CageData> cages, int curCageIndex, BirdData dogData, int cageKindsCount, bool showCurrent, bool showLocked, bool showEmpty)
	{
		CagesDialog.dogData = dogData;
		titleLabel.text = dogData != null ? dogData.name : string.Empty;
		NGUITools.DestroyChildren(uiGrid.transform);
		for (int i = 0; i < cages.Count; i++)
		{
			if (i == curCageIndex && !showCurrent)
			{
				continue;
			}
			CageData cage = cages[i];
			CageCell cell = NGUITools.AddChild(uiGrid.gameObject, cageCellPrefab).GetComponent<CageCell>();
			cell.name = "Cage " + i;
			cell.index = i;
			cell.initCageCell();
			cell.setCageName(cage.name);
			cell.ShowCageLevel(cage.level);
			cell.SetBirdCountLabel(cage.getBirdCount() + "/" + DataManager.GetInstanse().GetCageUpgradeData(cage.level, cage.cageId).petCount);
			cell.curRuumBg.gameObject.SetActive(i == curCageIndex);
			cell.collectBtn.gameObject.SetActive(false);
			cell.setDefaultBtn.gameObject.SetActive(false);
			cell.HideGoContainer();
			cell.HideAddRoomContainer();
			cell.HideMoveContainer();
			if (i != curCageIndex)
			{
				cell.ShowMoveContainer();
				if (dogData == null)
				{
					EventDelegate.Add(cell.cageBtn.onClick, cell.SwitchItemCage);
				}
				else if (dogData.isBusket)
				{
					EventDelegate.Add(cell.cageBtn.onClick, cell.SwitchEggCage);
				}
				else
				{
					EventDelegate.Add(cell.cageBtn.onClick, cell.SwitchBirdCage);
				}
			}
		}
		uiGrid.Reposition();
	}
}
