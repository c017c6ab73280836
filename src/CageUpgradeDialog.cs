/*
 * Lists one prefab row per cage upgrade and scrolls the list to the user's current cage level.
 * Init stores the level data, destroys old rows and builds new ones; Show repositions the grid and
 * raises a flag so the next LateUpdate runs NavigateToCurrent once, after layout.
 */
using data;
using System.Collections.Generic;
using UnityEngine;

public class CageUpgradeDialog : Dialog
	{
		public UIButton closeBtn;

		public UIPanel itemsPanel;

		public UIGrid itemsGrid;

		public UILabel title;

		public GameObject cageUpgradePrefab;

		public CageLevelData cageLevelData;

		public bool navigateAfterReposition;

		public float gridOffset;

		public List<CageUpgradeItem> cageUpgradeItems = new List<CageUpgradeItem>();
		
		public void Awake()
		{
			EventDelegate.Add(this.closeBtn.onClick, new EventDelegate.Callback(this.Hide));
			// Example: a 600-high view, grid at y 250 and 100-high cells give 300 - 250 - 50 = 0.
			this.gridOffset = this.itemsPanel.GetViewSize().y / 2f - this.itemsGrid.transform.localPosition.y - this.itemsGrid.cellHeight / 2f;
		}

		public override void InitDialogMode()
		{
			this.dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
		}

		public override void Show()
		{
			base.Show();
			this.itemsGrid.Reposition();
			this.navigateAfterReposition = true;
			this.title.text = StringsConstants.upgrade_the_room;
		}

		public void LateUpdate()
		{
			if (this.navigateAfterReposition)
			{
				this.NavigateToCurrent();
			}
		}

		public void Init(CageLevelData levelData)
		{
			this.cageLevelData = levelData;
			this.ClearItems();
			this.CreateItems(DataManager.GetInstanse().GetUserCurCage().level, this.cageLevelData.cageUpgradeList);
		}

		public void CreateItems(int currentLevel, List<CageUpgrade> cageUpgradeDatas)
		{
			for (int i = 0; i < cageUpgradeDatas.Count; i++)
			{
				CageUpgradeItem component = NGUITools.AddChild(this.itemsGrid.gameObject, this.cageUpgradePrefab).GetComponent<CageUpgradeItem>();
				component.Init(currentLevel, cageUpgradeDatas[i]);
				this.cageUpgradeItems.Add(component);
			}
		}

		public void ClearItems()
		{
			this.cageUpgradeItems.Clear();
			// Always removes child 0, relying on NGUITools.Destroy detaching it at once so
			// childCount falls each pass.
			while (this.itemsGrid.transform.childCount > 0)
			{
				NGUITools.Destroy(this.itemsGrid.transform.GetChild(0).gameObject);
			}
		}

		public void NavigateToCurrent()
		{
			// Cleared first so the scroll runs once per Show; if the current level is not in the
			// list, nothing moves.
			this.navigateAfterReposition = false;
			int level = DataManager.GetInstanse().GetUserCurCage().level;
			int currentIndex = -1;
			int rowsAfterCurrent = -1;
			float visibleRows = this.itemsPanel.GetViewSize().y / this.itemsGrid.cellHeight;
			int fullVisibleRows = (int)visibleRows;
			float visibleRowFraction = visibleRows - fullVisibleRows;
			for (int i = 0; i < this.cageLevelData.cageUpgradeList.Count; i++)
			{
				CageUpgrade cageUpgrade = this.cageLevelData.cageUpgradeList[i];
				if (cageUpgrade.level == level)
				{
					currentIndex = i;
					rowsAfterCurrent = this.cageLevelData.cageUpgradeList.Count - i - 1;
					break;
				}
			}
			if (currentIndex == -1 || rowsAfterCurrent == -1)
			{
				return;
			}
			float scrollOffset = 0f;
			// Near the list's end it scrolls to the bottom, else it puts the current row at the
			// top less the partial row. With 4.5 visible rows of 100 and 10 items, index 3 gives
			// 250 + gridOffset and index 8 gives 550 + gridOffset.
			if (rowsAfterCurrent < fullVisibleRows - 1)
			{
				if (this.cageUpgradeItems.Count > fullVisibleRows)
				{
					scrollOffset = (this.cageUpgradeItems.Count - visibleRows) * this.itemsGrid.cellHeight + this.gridOffset;
				}
			}
			else if (currentIndex > 0)
			{
				scrollOffset = (currentIndex - visibleRowFraction) * this.itemsGrid.cellHeight + this.gridOffset;
			}
			// Moving the panel up and its clip offset down by the same amount scrolls the content
			// while the clip area stays put.
			this.itemsPanel.transform.localPosition = Vector3.up * scrollOffset;
			this.itemsPanel.clipOffset = Vector2.down * scrollOffset;
		}
	}
