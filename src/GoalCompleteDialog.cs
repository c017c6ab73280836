using data;
using UnityEngine;

/// <summary>
/// Tells a goal is reached.
/// </summary>
public class GoalCompleteDialog : Dialog
{
	public UILabel titleLabel;

	public void InitImageLoad(GoalData goalData)
	{
		titleLabel.text = goalData.Title;
	}
}
