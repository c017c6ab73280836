/// <summary>
/// How an animation action ends on its own: after a random time or after a random number of clip loops.
/// </summary>
public enum ActionCompleteType
{
	Time,
	Loop
}
