using UnityEngine;

public class ItemController : MonoBehaviour
{
	public data.ItemData itemData;
}
