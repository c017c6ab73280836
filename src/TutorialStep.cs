using System.Collections;
using System.Collections.Generic;
using util;

/// <summary>
/// One tutorial step: its data and the sub step the player is on.
/// </summary>
public class TutorialStep
{
	/// <summary>
	/// A step of this type shows the tutorial guide instead of the bubble.
	/// </summary>
	public static readonly string TYPE_GUIDE = "guide";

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

		/// <summary>
		/// Reads a step of the config's tutorial_steps and links its sub steps to each other.
		/// </summary>
		public TutorialStepData(IDictionary json)
		{
			id = Util.OptInt(json, "id");
			name = Util.OptString(json, "name", string.Empty);
			type = Util.OptString(json, "type", string.Empty);
			requirement = Util.OptString(json, "requirement", string.Empty);
			rewardName = Util.OptString(json, "reward_name", string.Empty);
			foreach (IDictionary subStepJson in json["sub_steps"] as IList ?? new ArrayList())
			{
				TutorialSubStep subStep = new TutorialSubStep(subStepJson);
				if (tutorialSubSteps.Count > 0)
				{
					subStep.subStepData.prevSubStep = tutorialSubSteps[tutorialSubSteps.Count - 1];
					subStep.subStepData.prevSubStep.subStepData.nextSubStep = subStep;
				}
				tutorialSubSteps.Add(subStep);
			}
		}
	}
}
