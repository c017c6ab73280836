public class TutorialConstants
{
	/// <summary>
	/// Id of the tutorial step that gives the player the Labrador card.
	/// </summary>
	public static readonly int GIVING_LABRADOR_CARD_STEP_ID = 4;
}
