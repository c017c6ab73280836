using UnityEngine;

/// <summary>
/// The game scene's script, on its main camera: the rooms, the dogs and the HUD.
/// </summary>
public class GameScene : MonoBehaviour
{
	public static GameScene instance;

	private void Awake()
	{
		instance = this;
	}
}
