/*
 * A standing turn that differs from TurnAction only for random turns. For those it appends an
 * empty or "1" suffix with equal chance, choosing between two clip names; turns toward a given
 * point or angle use the plain name.
 */
using System.Collections;
using UnityEngine;

public class TurnStandAction : TurnAction
{
	public static readonly string[] randomAnimNames = new string[2] { string.Empty, "1" };

	public TurnStandAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override void TurnStart()
	{
		if (onInterrupt != null)
		{
			ActionComplete(false);
			return;
		}
		StartActionAnim();
		animName = actionName;
		randomLoopCount = UnityEngine.Random.Range((int)completeMinValue, (int)completeMaxValue + 1);
		if (isPointGiven || isDirectionGiven)
		{
			TurnGivenDirection();
			return;
		}
		animName += randomAnimNames[UnityEngine.Random.Range(0, randomAnimNames.Length)];
		TurnRandomDirection();
	}
}
