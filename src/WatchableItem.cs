using UnityEngine;

/// <summary>
/// A room item that dogs sit in front of and watch, from its watch points.
/// </summary>
public class WatchableItem : ItemController
{
	public Transform watchTarget;

	protected bool isOn;

	private DecorInteractionPoint[] watchPoints;

	protected virtual void Awake()
	{
		watchPoints = GetComponentsInChildren<DecorInteractionPoint>();
	}

	/// <summary>
	/// A point no other dog holds; with force, a point even if another dog holds it.
	/// </summary>
	public DecorInteractionPoint GetFreeWatchPoint(DogAI dog, bool force = false)
	{
		foreach (DecorInteractionPoint point in watchPoints)
		{
			if (force || !point.IsPointBusy(dog))
			{
				return point;
			}
		}
		return null;
	}

	public Vector3 GetWatchTarget()
	{
		return watchTarget.position;
	}

	public bool IsWatchableItemOn()
	{
		return isOn;
	}

	public virtual void TurnWatchableItemOn()
	{
		isOn = true;
	}

	public bool IsThereDogForWatchableItem()
	{
		foreach (DecorInteractionPoint point in watchPoints)
		{
			if (point.busyDog != null)
			{
				return true;
			}
		}
		return false;
	}
}
