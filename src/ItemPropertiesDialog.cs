using UnityEngine;

/// <summary>
/// The panel of a room item the player tapped.
/// </summary>
public class ItemPropertiesDialog : SemiDialog
{
	/// <summary>
	/// The user item shown last, for the actions that outlive the panel.
	/// </summary>
	public static string userItemId;

	public ItemController itemController { get; set; }
	public data.ItemData itemData { get; set; }

	public void Show(ItemController itemController)
	{
		this.itemController = itemController;
		itemData = itemController.itemData;
		userItemId = itemData.userItemId;
		Show();
	}
}
