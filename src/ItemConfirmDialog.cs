using UnityEngine;

/// <summary>
/// Asks to confirm placing the item being moved in the room.
/// </summary>
public class ItemConfirmDialog : MonoBehaviour
{
	public ItemController itemController { get; set; }
}
