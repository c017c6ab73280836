using UnityEngine;

/// <summary>
/// Shows how far the player is in a progressive event (inviting friends on Facebook).
/// </summary>
public class FacebookEventProgress : MonoBehaviour
{
	public UILabel titleLabel;

	/// <summary>
	/// The one step reward view that is open; opening another step's view closes it.
	/// </summary>
	public static StepRewardView openedStepRewardView;

	public void InitProgressByData(ProgressiveEventsData progressiveEventsData)
	{
		titleLabel.text = progressiveEventsData.name;
	}
}
