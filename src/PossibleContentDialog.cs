using data;
using UnityEngine;

/// <summary>
/// A popup beside a chest's button telling what the chest may hold.
/// </summary>
public class PossibleContentDialog : Dialog
{
	public UILabel titleLabel;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}

	public void Init(GameObject btnPosition, ChestData chestData)
	{
		transform.position = btnPosition.transform.position;
		titleLabel.text = chestData.name;
	}
}
