using UnityEngine;

/// <summary>
/// The panel of a room item the player tapped.
/// </summary>
public class ItemPropertiesDialog : SemiDialog
{
	public ItemController itemController { get; set; }

	public void Show(ItemController itemController)
	{
		this.itemController = itemController;
		Show();
	}
}
