/*
 * The last dialog to wake becomes instance, and Hide ends its open state by deactivating it.
 */
using UnityEngine;

public class AdDialogScript : MonoBehaviour
{
	public static AdDialogScript instance;

	public bool IsOpen
	{
		get { return gameObject.activeSelf; }
	}

	private void Awake()
	{
		instance = this;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
