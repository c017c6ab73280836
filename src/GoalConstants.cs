public class GoalConstants
{
	/// <summary>
	/// The target value of goals that count any value.
	/// </summary>
	public static readonly int TARGET_VALUE_ZERO = 0;
}
