using UnityEngine;

/// <summary>
/// One bubble of a tutorial step, linked to the bubbles before and after it.
/// </summary>
public class TutorialSubStep
{
	public TutorialSubStepData subStepData;

	public class TutorialSubStepData
	{
		public int id;
		public string characterId;
		public string text;
		public string requirement;
		public Vector3 charPosition;
		public Vector3 bubblePosition;
		/// <summary>
		/// The event that ends this sub step.
		/// </summary>
		public string completeEventName;
		/// <summary>
		/// The pointing finger to show, or -1 for none.
		/// </summary>
		public int fingerId = -1;
		public TutorialSubStep prevSubStep;
		public TutorialSubStep nextSubStep;
	}
}
