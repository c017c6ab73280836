using UnityEngine;

/// <summary>
/// Shows how far the player is in a progressive event (inviting friends on Facebook).
/// </summary>
public class FacebookEventProgress : MonoBehaviour
{
	public UILabel titleLabel;

	public void InitProgressByData(ProgressiveEventsData progressiveEventsData)
	{
		titleLabel.text = progressiveEventsData.name;
	}
}
