using UnityEngine;

public class ItemController : MonoBehaviour
{
	public data.ItemData itemData;

	/// <summary>
	/// A tap on the item (InputController's MouseUp) opens its panel.
	/// </summary>
	public void MouseUp()
	{
		manager.DialogManager.GetInstance().ShowItemPropertiesDialog(this);
	}
}
