/*
 * Sends the dog to a free watch point at a watchable item, which is cast to TVItem, then turns it
 * to face the item and makes it sit and watch. The path is: pick an item and point, walk, turn,
 * then sit. A normal watch ends on a random timer; a forced one has no timer and may teleport the
 * dog or force a point free. When its point is taken it tries another point or item, and
 * completion frees the point and switches the TV to noise once no dog is watching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;

public class WatchAction : AnimAction
{
	private WatchableItem currentWatchableItem;

	private DecorInteractionPoint currWatchPoint;

	private bool isForce;

	private Type actionType;

	public WatchAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override bool CanDo(ActionParameters actionParameters = null)
	{
		// Without parameters it looks for any WatchableItem and requires the point to be reachable
		// within two dog radii. Forcing skips the reachability check and, if no free point turns
		// up, retries the lookup in forced mode.
		bool force = false;
		Type type = typeof(WatchableItem);
		if (actionParameters != null)
		{
			Dictionary<ActionParametersKeys, object> parameters = actionParameters.GetParameters();
			if (parameters.ContainsKey(ActionParametersKeys.isForce))
			{
				force = Convert.ToBoolean(parameters[ActionParametersKeys.isForce]);
			}
			if (parameters.ContainsKey(ActionParametersKeys.actionType))
			{
				type = (Type)parameters[ActionParametersKeys.actionType];
			}
		}
		WatchableItem randomWatchableItemByType = gameScene.GetRandomWatchableItemByType(type, dog);
		if (randomWatchableItemByType != null)
		{
			DecorInteractionPoint freeWatchPoint = randomWatchableItemByType.GetFreeWatchPoint(dog);
			if (freeWatchPoint != null)
			{
				if (!force)
				{
					return Util.CanReachPosition(dog.transform.position, dog.agent.areaMask, freeWatchPoint.GetInteractionPosition(), dog.radius * 2f);
				}
				return true;
			}
		}
		if (force)
		{
			return gameScene.GetRandomWatchableItemByType(type, dog, force) != null;
		}
		return false;
	}

	public override void InitAction(ActionParameters actionParameters)
	{
		actionType = typeof(WatchableItem);
		if (actionParameters != null)
		{
			Dictionary<ActionParametersKeys, object> parameters = actionParameters.GetParameters();
			if (parameters.ContainsKey(ActionParametersKeys.isForce))
			{
				isForce = Convert.ToBoolean(parameters[ActionParametersKeys.isForce]);
			}
			if (parameters.ContainsKey(ActionParametersKeys.actionType))
			{
				actionType = (Type)parameters[ActionParametersKeys.actionType];
			}
		}
		base.InitAction(actionParameters);
	}

	public override void StartAction()
	{
		base.StartAction();
		InitWatchableItemAndWatchPoint();
	}

	public override void SubActionStarted(GlobalAction subAction)
	{
		// The cartoon starts once, when the first walk begins, and isCartoonOn stops later walks
		// from restarting it.
		if (subAction is MoveAction && !((TVItem)currentWatchableItem).isCartoonOn)
		{
			ShowCartoon();
			((TVItem)currentWatchableItem).isCartoonOn = true;
		}
		if (!(subAction.actionName == "Sit"))
		{
			return;
		}
		dog.locomotion.StartTargetFocus(currentWatchableItem.watchTarget);
		// Forced watches get no end timer, so they run until completed elsewhere.
		if (!isForce)
		{
			curTime = UnityEngine.Random.Range(completeMinValue, completeMaxValue);
			timerComplete = delegate
			{
				ActionComplete();
			};
		}
	}

	public override void SubActionEnded(GlobalAction subAction, bool actionDone = true)
	{
		if (subAction is MoveAction)
		{
			// After the walk, a forced watch teleports. A normal one turns toward the item only if
			// it stopped within two radii of the point, and otherwise gives up.
			if (!currWatchPoint.IsPointBusy(dog))
			{
				if (isForce)
				{
					Teleport();
				}
				else if ((dog.transform.position - currWatchPoint.GetInteractionPosition()).magnitude < dog.radius * 2f)
				{
					dog.PlayAction(dog.GetActionByType<TurnStandAction>(), new ActionParameters().Append(ActionParametersKeys.targetPoint, currentWatchableItem.transform.position));
					currWatchPoint.SetPointBusy(dog, isForce);
				}
				else
				{
					ActionComplete();
				}
			}
			else
			{
				ActionComplete();
			}
		}
		// The sequence continues: the finished turn leads to Sit.
		if (subAction is TurnStandAction)
		{
			dog.PlayAction(dog.GetActionByName("Sit"));
		}
	}

	private void ShowCartoon()
	{
		TVItem tVItem = (TVItem)currentWatchableItem;
		tVItem.ShowCartoon(tVItem.GetRandomGif());
	}

	private void Teleport()
	{
		NavMeshHit hit;
		RaycastHit hitInfo;
		float magnitude = (dog.transform.position - currWatchPoint.GetInteractionPosition()).magnitude;
		// Beyond four radii, the dog snaps to the nearest NavMesh point within 10 units of the
		// watch point. Between two and four radii, it does so only when a ray from its head to the
		// watch target hits something other than the item. Closer than that, it stays put.
		if (magnitude > dog.radius * 4f)
		{
			NavMesh.SamplePosition(currWatchPoint.GetInteractionPosition(), out hit, 10f, dog.agent.areaMask);
			dog.transform.position = hit.position;
		}
		else if (magnitude > dog.radius * 2f && Physics.Raycast(dog.locomotion.focus.head.position, currentWatchableItem.GetWatchTarget() - dog.locomotion.focus.head.position, out hitInfo, Vector3.Distance(currentWatchableItem.GetWatchTarget(), dog.locomotion.focus.head.position)) && hitInfo.transform != currentWatchableItem.transform && NavMesh.SamplePosition(currWatchPoint.GetInteractionPosition(), out hit, 10f, dog.agent.areaMask))
		{
			dog.transform.position = hit.position;
		}
		dog.PlayAction(dog.GetActionByType<TurnStandAction>(), new ActionParameters().Append(ActionParametersKeys.targetPoint, currentWatchableItem.transform.position));
		currWatchPoint.SetPointBusy(dog, isForce);
	}

	public override void InteractablePointIsBusy()
	{
		base.InteractablePointIsBusy();
		// Another point on the same item is tried first; if none is left, the whole item search
		// restarts.
		currWatchPoint = currentWatchableItem.GetFreeWatchPoint(dog);
		if (currWatchPoint != null)
		{
			currWatchPoint.SetCandidates(dog);
			if (subAction != null && !subAction.actionEnded)
			{
				subAction.ActionComplete(forceComplete: true);
			}
			dog.ForceWalk(currWatchPoint.GetInteractionPosition(), null, Teleport);
		}
		else
		{
			InitWatchableItemAndWatchPoint();
		}
	}

	public bool TryToGetPointFromRandomItem(bool force = false, bool checkOn = true)
	{
		// The force argument only loosens this lookup. isForce decides whether the found point is
		// claimed outright or only registered as a candidate.
		currentWatchableItem = gameScene.GetRandomWatchableItemByType(actionType, dog, force, checkOn);
		if (currentWatchableItem != null)
		{
			currWatchPoint = currentWatchableItem.GetFreeWatchPoint(dog, force);
			if (currWatchPoint != null)
			{
				if (isForce)
				{
					InitIfIsForce();
				}
				else
				{
					currWatchPoint.SetCandidates(dog);
				}
				if (subAction != null && !subAction.actionEnded)
				{
					subAction.ActionComplete(forceComplete: true);
				}
				dog.ForceWalk(currWatchPoint.GetInteractionPosition(), null, Teleport);
				return true;
			}
		}
		return false;
	}

	private void InitWatchableItemAndWatchPoint()
	{
		if (!TryToGetPointFromRandomItem())
		{
			if (isForce)
			{
				// Forced watches fall back twice: first an item looked up with checkOn off, then a
				// forced lookup.
				if (!TryToGetPointFromRandomItem(force: false, checkOn: false) && !TryToGetPointFromRandomItem(force: true))
				{
					ActionComplete();
				}
			}
			else
			{
				ActionComplete();
			}
		}
	}

	private void InitIfIsForce()
	{
		if (!currentWatchableItem.IsWatchableItemOn())
		{
			currentWatchableItem.TurnWatchableItemOn();
		}
		currWatchPoint.ForcePointFree();
		currWatchPoint.SetPointBusy(dog, isForce);
	}

	public override void AIEnabledSetPosAndRotation()
	{
		dog.transform.position = currWatchPoint.GetInteractionPosition();
		// Faces the item horizontally by looking at its position at the dog's own height.
		dog.transform.LookAt(new Vector3(currentWatchableItem.transform.position.x, dog.transform.position.y, currentWatchableItem.transform.position.z));
	}

	public override void AnimStarted()
	{
		if (subAction != null)
		{
			subAction.ActionComplete();
		}
		dog.PlayAction(dog.GetActionByName("Sit"));
	}

	public override bool EndActionOnDisable()
	{
		// Only a normal watch asks to be ended on disable.
		return !isForce;
	}

	protected override void ActionCompleteReset()
	{
		// This runs before the base reset and before the fields are cleared, because it still
		// needs the item and the point.
		if (currentWatchableItem != null)
		{
			if (currWatchPoint != null)
			{
				currWatchPoint.SetPointFree(dog);
			}
			if (!currentWatchableItem.IsThereDogForWatchableItem())
			{
				((TVItem)currentWatchableItem).ShowCartoon(TVItem.NOISE);
				((TVItem)currentWatchableItem).isCartoonOn = false;
			}
		}
		base.ActionCompleteReset();
		isForce = false;
		currWatchPoint = null;
		currentWatchableItem = null;
		dog.locomotion.StopTargetFocus();
	}

	protected override void ActionCompleteDefaultEnd()
	{
		dog.ForceWalk(Util.GetRandomPosition(dog.agent.areaMask));
	}
}
