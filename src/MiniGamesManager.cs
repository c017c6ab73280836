using UnityEngine;

/// <summary>
/// Holds what the mini-games share: the dog that plays in them.
/// </summary>
public class MiniGamesManager
{
	private static MiniGamesManager instance;

	public GameObject miniGameDog;

	public static MiniGamesManager GetInstanse()
	{
		if (instance == null)
		{
			instance = new MiniGamesManager();
		}
		return instance;
	}
}
