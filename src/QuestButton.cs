using UnityEngine;

/// <summary>
/// The HUD's quests button; its icon pulses while a quest waits for the player.
/// </summary>
public class QuestButton : MonoBehaviour
{
	public UISprite icon;

	public void StartIconAnimation()
	{
		icon.GetComponent<TweenScale>().enabled = true;
	}

	public void StopIconAnimation()
	{
		icon.GetComponent<TweenScale>().enabled = false;
	}
}
