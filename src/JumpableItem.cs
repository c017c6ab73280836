using UnityEngine;

/// <summary>
/// A room item a dog can jump onto (a sofa, a bed), from its match targets.
/// </summary>
public class JumpableItem : ItemController
{
	private DecorInteractionPoint[] matchTargets;

	private void Awake()
	{
		matchTargets = GetComponentsInChildren<DecorInteractionPoint>();
	}

	public DecorInteractionPoint GetFreeMatchTarget(DogAI dog)
	{
		foreach (DecorInteractionPoint point in matchTargets)
		{
			if (!point.IsPointBusy(dog))
			{
				return point;
			}
		}
		return null;
	}
}
