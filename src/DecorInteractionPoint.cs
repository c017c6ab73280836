using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spot on a room item where one dog at a time watches, jumps up or lies. Dogs heading for it
/// are its candidates; the dog that reaches it first takes it, and the other candidates are told
/// to look elsewhere.
/// </summary>
public class DecorInteractionPoint : MonoBehaviour
{
	public DogAI busyDog { get; private set; }

	private readonly List<DogAI> candidates = new List<DogAI>();

	/// <summary>
	/// Whether another dog than this one holds the point.
	/// </summary>
	public bool IsPointBusy(DogAI dog)
	{
		return busyDog != null && busyDog != dog;
	}

	public void SetCandidates(DogAI dog)
	{
		if (!candidates.Contains(dog))
		{
			candidates.Add(dog);
		}
	}

	/// <summary>
	/// The dog takes the point; the dogs still walking to it turn to another point. A forced take
	/// keeps the point even from later forced dogs until it is freed.
	/// </summary>
	public void SetPointBusy(DogAI dog, bool isForce)
	{
		busyDog = dog;
		candidates.Remove(dog);
		foreach (DogAI candidate in candidates.ToArray())
		{
			NotifyPointBusy(candidate);
		}
		candidates.Clear();
	}

	public void SetPointFree(DogAI dog)
	{
		candidates.Remove(dog);
		if (busyDog == dog)
		{
			busyDog = null;
		}
	}

	/// <summary>
	/// Sends the dog holding the point away.
	/// </summary>
	public void ForcePointFree()
	{
		DogAI previous = busyDog;
		busyDog = null;
		if (previous != null)
		{
			NotifyPointBusy(previous);
		}
	}

	public Vector3 GetInteractionPosition()
	{
		return transform.position;
	}

	/// <summary>
	/// The floor spot in front of the point, distance dog radii away, where the dog starts its jump.
	/// </summary>
	public Vector3 GetJumpPosition(DogAI dog, int distance)
	{
		Vector3 forward = new Vector3(transform.forward.x, 0, transform.forward.z).normalized;
		Vector3 position = transform.position + forward * dog.radius * distance;
		return new Vector3(position.x, 0, position.z);
	}

	private static void NotifyPointBusy(DogAI dog)
	{
		for (GlobalAction action = dog.GetCurGlobalAction(); action != null; action = action.subAction)
		{
			action.InteractablePointIsBusy();
		}
	}
}
