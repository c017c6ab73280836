/// <summary>
/// A node of the weighted action tree: its value is its chance to be picked inside its parent category.
/// </summary>
public interface IAnimAction : IAction
{
	ActionCategory parentAction { get; set; }

	float value { get; }

	void UpdateValue();
}
