using System.Collections.Generic;

/// <summary>
/// An action that cuts into whatever the dog is doing (a tap, a finger, a breeding call). DogAI
/// starts it through Interrupt once every action in the running chain allows it.
/// </summary>
public class Interruption : GlobalAction
{
	/// <summary>
	/// Names of the actions this interruption may not cut into; it never cuts into itself.
	/// </summary>
	public List<string> canNotInterruptActions = new List<string>();

	public Interruption(DogAI dog, GameScene scene, string name, int layer)
		: base(dog, scene, name, layer)
	{
		canNotInterruptActions.Add(name);
	}
}
