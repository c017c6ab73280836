/*
 * Turns the dog on the spot after the transition clips and stopping, then ends after a random
 * number of clip loops. The yaw points toward a given point or angle, or, when neither is given,
 * to a random angle around the bearing to the scene object. The point and angle flags last for one
 * run only and are cleared on completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;

public class TurnAction : AnimAction
{
	public const string state_turn_start = "TurnStart";

	/// <summary>
	/// The two tables are paired: band j spans offsets between the previous angle and
	/// cameraViewAngles[j] and is chosen with weight cameraViewPriors[j] out of 16.
	/// </summary>
	private static readonly float[] cameraViewAngles = new float[4] { 20f, 60f, 120f, 180f };

	private static readonly float[] cameraViewPriors = new float[4] { 10f, 3f, 2f, 1f };

	protected string animName;

	protected bool isPointGiven;

	protected bool isDirectionGiven;

	protected Vector3 targetPoint;

	protected float targetDirection;

	public TurnAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override void InitAction(ActionParameters paramsForIniting)
	{
		if (paramsForIniting != null)
		{
			Dictionary<ActionParametersKeys, object> parameters = paramsForIniting.GetParameters();
			// A point wins over an angle; an angle boxed as anything but float is ignored.
			if (parameters.ContainsKey(ActionParametersKeys.targetPoint))
			{
				object pointValue = parameters[ActionParametersKeys.targetPoint];
				if (pointValue is Vector3)
				{
					targetPoint = (Vector3)pointValue;
					isPointGiven = true;
				}
			}
			else if (parameters.ContainsKey(ActionParametersKeys.angle))
			{
				object angleValue = parameters[ActionParametersKeys.angle];
				if (angleValue is float)
				{
					targetDirection = Convert.ToSingle(angleValue);
					isDirectionGiven = true;
				}
			}
		}
		base.InitAction(paramsForIniting);
	}

	public override void StartAction()
	{
		base.StartAction();
		inTransition = true;
		dog.SetStaticObject();
		IList<string> transitionsFromCurAnimAction = dog.GetTransitionsFromCurAnimAction(this, layerIndex);
		dog.locomotion.PlayTransitions(transitionsFromCurAnimAction, layerIndex, delegate
		{
			inTransition = false;
			if (onInterrupt != null)
			{
				StartInterruption();
			}
			else if (dog.IsMoving())
			{
				dog.StopMoving(TurnStart);
			}
			else
			{
				TurnStart();
			}
		});
		dog.curAnimAction[layerIndex] = this;
	}

	public virtual void TurnStart()
	{
		// Checked again because this may run as the StopMoving callback.
		if (onInterrupt != null)
		{
			ActionComplete(false);
			return;
		}
		StartActionAnim();
		animName = actionName;
		// The int overload of Random.Range excludes its upper limit, so the +1 makes
		// completeMaxValue reachable.
		randomLoopCount = UnityEngine.Random.Range((int)completeMinValue, (int)completeMaxValue + 1);
		if (isPointGiven || isDirectionGiven)
		{
			TurnGivenDirection();
		}
		else
		{
			TurnRandomDirection();
		}
	}

	public virtual void TurnGivenDirection()
	{
		if (isPointGiven)
		{
			TurnStart(GetDirection(targetPoint));
		}
		else
		{
			TurnStart(targetDirection);
		}
	}

	public virtual void TurnRandomDirection()
	{
		float direction = GetDirection(gameScene.transform.position);
		float priorsSum = 0f;
		for (int i = 0; i < cameraViewPriors.Length; i++)
		{
			priorsSum += cameraViewPriors[i];
		}
		float roll = UnityEngine.Random.Range(0f, priorsSum);
		float bandLimit = 0f;
		for (int j = 0; j < cameraViewPriors.Length; j++)
		{
			// Weighted pick: subtracting each weight walks roll down until it falls inside a band.
			if (roll < cameraViewPriors[j])
			{
				float offset = cameraViewAngles[j] - bandLimit;
				offset = UnityEngine.Random.Range(-offset, offset);
				// Example: a roll of 12 skips band 0 (the roll becomes 2 and the limit 20) and
				// lands in band 1. The offset range is ±40, so a draw of 15 becomes 20 + 15 = 35
				// degrees, inside the 20 to 60 band.
				offset = Mathf.Sign(offset) * bandLimit + offset;
				direction += offset;
				// Wraps the sum back into the range -180 to 180.
				while (direction > 180f)
				{
					direction -= 360f;
				}
				while (direction < -180f)
				{
					direction += 360f;
				}
				break;
			}
			roll -= cameraViewPriors[j];
			bandLimit = cameraViewAngles[j];
		}
		TurnStart(direction);
	}

	public virtual void TurnStart(float direction)
	{
		dog.locomotion.SetDirection(direction);
		dog.locomotion.Do(animName, layerIndex, isFocusActive, isHeadActive, true, isTailActive, 0f, tailMinValue, 1f);
	}

	public float GetDirection(Vector3 targetPos)
	{
		// Puts the target in the dog's local frame; atan2(x, z) yields degrees from -180 to 180,
		// with 0 ahead and positive values to the right.
		Vector3 lhs = Quaternion.Inverse(dog.transform.rotation) * (targetPos - dog.transform.position);
		return Mathf.Atan2(lhs.x, lhs.z) * 180f / (float)Math.PI;
	}

	public override void ClipEnded()
	{
		// The pre-increment makes the action complete on the randomLoopCount-th clip end.
		if (onInterrupt == null && actionCompleteType == ActionCompleteType.Loop && ++curLoopCount == randomLoopCount)
		{
			ActionComplete();
		}
	}

	protected override void ActionCompleteReset()
	{
		base.ActionCompleteReset();
		isPointGiven = false;
		isDirectionGiven = false;
	}
}
