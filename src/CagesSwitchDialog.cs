using System.Collections.Generic;
using data;
using UnityEngine;

/// <summary>
/// Lists the player's rooms to move a dog into another one.
/// </summary>
public class CagesSwitchDialog : Dialog
{
	public UILabel titleLabel;
	public UILabel roomsLabel;

	public void InitSwitchCageView(IList<CageData> cages, int curCageIndex, BirdData dogData, int cageKindsCount, bool showCurrent, bool showLocked, bool showEmpty)
	{
		CagesDialog.dogData = dogData;
		titleLabel.text = dogData.name;
		List<string> names = new List<string>();
		for (int i = 0; i < cages.Count; i++)
		{
			if (i != curCageIndex || showCurrent)
			{
				names.Add(cages[i].name);
			}
		}
		roomsLabel.text = string.Join("\n", names);
	}
}
