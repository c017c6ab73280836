/*
 * Runs a configured animation action. It stops body movement if needed, plays transition clips
 * from the current animation, then starts the clip and arms either a random timer or a random loop
 * count as the end condition. An interruption blends into the parent category's default action
 * before completing.
 */
using System.Collections;
using System.Collections.Generic;

public class DefaultAction : AnimAction
{
	public static readonly float interruptionTweenTime = 0.2f;

	public DefaultAction(DogAI dogAI, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dogAI, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override void StartAction()
	{
		base.StartAction();
		if (layerIndex == dog.locomotion.body_layer && dog.IsMoving())
		{
			dog.StopMoving(delegate
			{
				StartAfterStoping();
			});
		}
		else
		{
			StartAfterStoping();
		}
	}

	private void StartAfterStoping()
	{
		if (onInterrupt != null)
		{
			StartInterruption();
			return;
		}
		// While this is set, StartInterruption returns at once; the transition callback checks
		// onInterrupt again when it finishes.
		inTransition = true;
		if (layerIndex == dog.locomotion.body_layer)
		{
			dog.SetStaticObject();
		}
		IList<string> transitionsFromCurAnimAction = dog.GetTransitionsFromCurAnimAction(this, layerIndex);
		dog.locomotion.PlayTransitions(transitionsFromCurAnimAction, layerIndex, delegate
		{
			inTransition = false;
			if (onInterrupt != null)
			{
				StartInterruption();
			}
			else
			{
				StartActionAnim();
				float minBound = completeMinValue;
				float maxBound = completeMaxValue;
				if (overrideMinMaxValues)
				{
					minBound = overrideMinValue;
					maxBound = overrideMaxValue;
				}
				// Non-positive bounds, such as the -1 values TapInterruption passes, arm neither
				// end condition here.
				if (minBound > 0f && maxBound > 0f)
				{
					if (actionCompleteType == ActionCompleteType.Time)
					{
						curTime = UnityEngine.Random.Range(minBound, maxBound);
						timerComplete = delegate
						{
							ActionComplete();
						};
					}
					else if (actionCompleteType == ActionCompleteType.Loop)
					{
						// The int overload of Random.Range excludes its upper limit, hence the +1:
						// bounds 2 and 4 give 2, 3 or 4 loops.
						randomLoopCount = UnityEngine.Random.Range((int)minBound, (int)maxBound + 1);
					}
				}
				dog.locomotion.Do(actionName, layerIndex, isFocusActive, isHeadActive, true, isTailActive, 0f, tailMinValue, 1f);
			}
		});
		dog.curAnimAction[layerIndex] = this;
	}

	public override void StartInterruption()
	{
		if (inTransition)
		{
			return;
		}
		AnimAction animAction = parentAction.defaultAction;
		if (animAction == null || animAction == this)
		{
			ActionComplete();
			return;
		}
		// Tweens toward the default action's clip over 0.2 s, then completes through the timer
		// after the same 0.2 s.
		dog.locomotion.Do(animAction.actionName, layerIndex, isFocusActive, isHeadActive, false, isTailActive, interruptionTweenTime, 0f, 1f);
		curTime = interruptionTweenTime;
		timerComplete = delegate
		{
			ActionComplete();
		};
	}

	public override void ClipEnded()
	{
		if (onInterrupt == null && actionCompleteType == ActionCompleteType.Loop && ++curLoopCount == randomLoopCount)
		{
			ActionComplete();
		}
	}
}
