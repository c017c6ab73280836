using UnityEngine;

/// <summary>
/// The first scene's script, on its main camera: the loading screen, the player's sign-in and the
/// way into the game scene.
/// </summary>
public class LoadingScene : MonoBehaviour
{
	private void Start()
	{
		Debug.Log("LoadingScene started");
	}
}
