using UnityEngine;

/// <summary>
/// The panel of a room item the player tapped: its name and a button to move it to another room.
/// </summary>
public class ItemPropertiesDialog : SemiDialog
{
	/// <summary>
	/// The user item shown last, for the actions that outlive the panel.
	/// </summary>
	public static string userItemId;

	public UILabel nameLabel;
	public UIButton moveBtn;

	public ItemController itemController { get; set; }
	public data.ItemData itemData { get; set; }

	private void Awake()
	{
		// As the scene holds it: the phone layout ("Small") of the "Item Properties Panel", where the
		// room list finds it when an item has moved (LayoutManager.GetLayoutByName).
		GameObject panel = new GameObject(manager.LayoutManager.ITEM_PROPERTIES);
		panel.transform.SetParent(transform.parent, false);
		transform.SetParent(panel.transform, false);
		name = "Small";
		// Keeps the panel open behind the room list while its item moves.
		stayAfterDialog = true;
	}

	public void Show(ItemController itemController)
	{
		this.itemController = itemController;
		itemData = itemController.itemData;
		userItemId = itemData.userItemId;
		nameLabel.text = itemData.name;
		moveBtn.onClick.Clear();
		EventDelegate.Add(moveBtn.onClick, Move);
		Show();
	}

	/// <summary>
	/// The rooms to move the item to.
	/// </summary>
	public void Move()
	{
		data.UserData userData = DataManager.GetInstanse().userData;
		manager.DialogManager.GetInstance().ShowCageSwitchDialog();
		GameScene.instance.cagesSwitchDialogScript.InitSwitchCageView(userData.cages, DataManager.GetInstanse().GetUserCurCage().index, null, userData.configData.cageLevelsList.Count, false, false, false);
	}
}
