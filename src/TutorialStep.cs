using System.Collections.Generic;

/// <summary>
/// One tutorial step: its data and the sub step the player is on.
/// </summary>
public class TutorialStep
{
	public TutorialStepData stepData;
	public int currentSubStepIndex;

	public TutorialStep(TutorialStepData stepData)
	{
		this.stepData = stepData;
	}

	public class TutorialStepData
	{
		public int id;
		public string name;
		public string type;
		public string requirement;
		public string rewardName;
		public List<TutorialSubStep> tutorialSubSteps = new List<TutorialSubStep>();
	}
}
