using data;
using UnityEngine;

/// <summary>
/// Tells a goal is reached.
/// </summary>
public class GoalCompleteDialog : Dialog
{
	public UILabel titleLabel;
	public UIButton okBtn;

	void Start()
	{
		EventDelegate.Add(okBtn.onClick, Hide);
	}

	/// <summary>
	/// Queued behind the dialogs already waiting.
	/// </summary>
	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public void InitImageLoad(GoalData goalData)
	{
		titleLabel.text = goalData.Title;
	}
}
