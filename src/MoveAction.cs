using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the dog with its NavMeshAgent to targetPoint (a random reachable point when none is given)
/// and completes on arrival, once the dog has slowed to a stop. completeAction, failAction and
/// targetReachedAction are called on arrival, when the dog gets stuck, and when it first reaches
/// the point.
/// </summary>
public class MoveAction : AnimAction
{
	private bool hasTargetPoint;

	private Vector3 targetPoint;

	private Action completeAction;

	private Action failAction;

	private Action targetReachedAction;

	public MoveAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override void InitAction(ActionParameters paramsForIniting)
	{
		if (paramsForIniting != null)
		{
			Dictionary<ActionParametersKeys, object> parameters = paramsForIniting.GetParameters();
			object obj;
			if (parameters.TryGetValue(ActionParametersKeys.targetPoint, out obj) && obj is Vector3)
			{
				targetPoint = (Vector3)obj;
				hasTargetPoint = true;
			}
			if (parameters.TryGetValue(ActionParametersKeys.completeAction, out obj))
			{
				completeAction = obj as Action;
			}
			if (parameters.TryGetValue(ActionParametersKeys.failAction, out obj))
			{
				failAction = obj as Action;
			}
			if (parameters.TryGetValue(ActionParametersKeys.targetReachedAction, out obj))
			{
				targetReachedAction = obj as Action;
			}
		}
		base.InitAction(paramsForIniting);
	}

	public override void StartAction()
	{
		base.StartAction();
		inTransition = true;
		IList<string> transitions = dog.GetTransitionsFromCurAnimAction(this, layerIndex);
		dog.curAnimAction[layerIndex] = this;
		dog.locomotion.PlayTransitions(transitions, layerIndex, delegate
		{
			inTransition = false;
			if (onInterrupt != null)
			{
				StartInterruption();
			}
			else
			{
				Walk();
			}
		});
	}

	private void Walk()
	{
		StartActionAnim();
		// The agent and the obstacle are used in turn: the dog walks as an agent.
		dog.agentObstacle.enabled = false;
		dog.agent.enabled = true;
		if (hasTargetPoint)
		{
			dog.SetMoveParams(targetPoint, WalkComplete, CannotMove, TargetReached);
		}
		else
		{
			dog.SetDefaultMoveParams(WalkComplete, CannotMove, TargetReached);
		}
		dog.locomotion.Do(actionName, layerIndex, isFocusActive, isHeadActive, true, isTailActive, 0f, tailMinValue, 1f);
		dog.Move(true);
	}

	private void TargetReached()
	{
		if (targetReachedAction != null)
		{
			targetReachedAction();
		}
	}

	private void WalkComplete()
	{
		Action complete = completeAction;
		ActionComplete();
		if (complete != null)
		{
			complete();
		}
	}

	/// <summary>
	/// A given failAction takes over from the parent: the walk ends quietly and failAction decides.
	/// </summary>
	private void CannotMove()
	{
		Action fail = failAction;
		if (fail != null)
		{
			ActionComplete(true);
			fail();
		}
		else
		{
			ActionComplete(false, false);
		}
	}

	/// <summary>
	/// The dog slows down to a stop before the interruption takes over.
	/// </summary>
	public override void StartInterruption()
	{
		if (inTransition)
		{
			return;
		}
		dog.StopMoving(delegate
		{
			ActionComplete();
		});
	}

	/// <summary>
	/// Restarting the AI warps the agent, which drops its path: the walk is sent again.
	/// </summary>
	public override void AnimStarted()
	{
		if (dog.IsMoving())
		{
			dog.Move(true);
		}
	}

	protected override void ActionCompleteReset()
	{
		base.ActionCompleteReset();
		if (dog.IsMoving())
		{
			// Ended before arriving: the walk stops here.
			dog.ResetMoveParams();
			dog.Move(false);
			if (dog.agent.enabled)
			{
				dog.agent.ResetPath();
			}
		}
		hasTargetPoint = false;
		completeAction = null;
		failAction = null;
		targetReachedAction = null;
	}
}
