/// <summary>
/// Anything in a dog's action tree: categories and the actions themselves.
/// </summary>
public interface IAction
{
	string actionName { get; }
}
