using System.Collections;
using UnityEngine;
using util;

/// <summary>
/// One bubble of a tutorial step, linked to the bubbles before and after it.
/// </summary>
public class TutorialSubStep
{
	public TutorialSubStepData subStepData;

	public TutorialSubStep(IDictionary json)
	{
		subStepData = new TutorialSubStepData();
		subStepData.id = Util.OptInt(json, "id");
		subStepData.characterId = Util.OptString(json, "character_id", string.Empty);
		subStepData.text = Util.OptString(json, "text", string.Empty);
		subStepData.requirement = Util.OptString(json, "requirement", string.Empty);
		subStepData.charPosition = Position(json["char_position"] as IList);
		subStepData.bubblePosition = Position(json["bubble_position"] as IList);
		subStepData.completeEventName = Util.OptString(json, "complete_event", string.Empty);
		subStepData.fingerId = Util.OptInt(json, "finger_id", -1);
	}

	/// <summary>
	/// A position given as [x, y].
	/// </summary>
	private static Vector3 Position(IList xy)
	{
		return xy == null ? Vector3.zero : new Vector3(float.Parse(xy[0].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1].ToString(), System.Globalization.CultureInfo.InvariantCulture), 0f);
	}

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
