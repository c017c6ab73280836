using UnityEngine;

/// <summary>
/// Shows how far the player is in a progressive event (inviting friends on Facebook): one step
/// per reward, done when claimed, claimable when reached.
/// </summary>
public class FacebookEventProgress : MonoBehaviour
{
	public UILabel titleLabel;
	public UIGrid stepsGrid;
	public GameObject stepPrefab;

	/// <summary>
	/// The one step reward view that is open; opening another step's view closes it.
	/// </summary>
	public static StepRewardView openedStepRewardView;

	public void InitProgressByData(ProgressiveEventsData progressiveEventsData)
	{
		titleLabel.text = progressiveEventsData.name;
		UserProgressiveEvent userEvent;
		DataManager.GetInstanse().userData.userProgressiveEvents.TryGetValue(progressiveEventsData.id, out userEvent);
		NGUITools.DestroyChildren(stepsGrid.transform);
		for (int i = 0; i < progressiveEventsData.stepIds.Count; i++)
		{
			int stepId = progressiveEventsData.stepIds[i];
			ProgressStep step = NGUITools.AddChild(stepsGrid.gameObject, stepPrefab).GetComponent<ProgressStep>();
			step.name = "Step " + stepId;
			step.rewardData = progressiveEventsData.stepRewards[i];
			step.userProgressiveStep = userEvent == null ? null : userEvent.userProgressiveStepsList.Find(s => s.stepId == stepId);
			step.canClaim = step.userProgressiveStep != null && step.userProgressiveStep.claimed == 0;
			// The reward view opens when the step is tapped.
			step.stepRewardView.gameObject.SetActive(false);
			if (step.userProgressiveStep != null && step.userProgressiveStep.claimed == 1)
			{
				step.SetStepView("bar-bg-circle", "bar-done", string.Empty);
			}
			else
			{
				step.SetStepView("bar-bg-circle", step.canClaim ? "bar-active" : string.Empty, step.rewardData.type);
			}
		}
		stepsGrid.Reposition();
	}
}
