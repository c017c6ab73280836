using UnityEngine;

/// <summary>
/// The club chat panel, slid over the room.
/// </summary>
public class ChatDialog : MonoBehaviour
{
	public bool isOpen { get; set; }

	public void Open()
	{
		isOpen = true;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		isOpen = false;
		gameObject.SetActive(false);
	}
}
