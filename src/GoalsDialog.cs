using System.Collections.Generic;
using data;
using manager;
using UnityEngine;

/// <summary>
/// The goals screen: one GoalItem per current goal, or the empty text when there are none.
/// </summary>
public class GoalsDialog : Dialog
{
	/// <summary>
	/// Set when a goal switches to another room, so that the goals are shown again after it.
	/// </summary>
	public static bool reopenFlag;

	public UILabel title;
	public UILabel emptyLabel;
	public UIButton closeBtn;
	public GameObject gridView;
	public GameObject goalItemPrefab;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public override void Show()
	{
		base.Show();
		title.text = StringsConstants.goals;
		emptyLabel.text = StringsConstants.empty_goals_text;
		closeBtn.onClick.Clear();
		EventDelegate.Add(closeBtn.onClick, Hide);
		UpdateGoalView(GoalManager.getInstance().GetCurrentGoals(true));
	}

	/// <summary>
	/// Rebuilds the list from goals; the old items are destroyed first.
	/// </summary>
	public void UpdateGoalView(List<GoalData> goals)
	{
		emptyLabel.gameObject.SetActive(goals.Count == 0);
		while (gridView.transform.childCount > 0)
		{
			NGUITools.Destroy(gridView.transform.GetChild(0).gameObject);
		}
		foreach (GoalData goal in goals)
		{
			NGUITools.AddChild(gridView, goalItemPrefab).GetComponent<GoalItem>().InitGoalItem(goal);
		}
		gridView.GetComponent<UIGrid>().Reposition();
	}
}
