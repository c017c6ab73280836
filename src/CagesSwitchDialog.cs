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
			if (cages[i].index == curCageIndex && !showCurrent)
			{
				continue;
			}
			CageCell cell = CagesDialog.AddCell(uiGrid, cageCellPrefab, i, cages[i], cages[i].index == curCageIndex);
			cell.setDefaultBtn.gameObject.SetActive(false);
			cell.HideGoContainer();
			if (cages[i].index != curCageIndex)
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
