using System;
using System.Collections;
using System.Collections.Generic;
using util;

/// <summary>
/// A leaf of the dog's action tree: an action that plays an animator state, with its settings from
/// the dog's behaviour JSON (dogJson) and its current priority from dogCurJson[actionName].
/// </summary>
public class AnimAction : GlobalAction, IAnimAction
{
	public ActionCategory parentAction { get; set; }

	/// <summary>
	/// Chance to be picked inside the parent category. While the action runs it drops back to its
	/// start value; while it waits it grows by stepPositive a second, up to maxValue.
	/// </summary>
	public float value { get; set; }

	public float startValue;

	public float maxValue;

	public float stepPositive;

	public bool isDefaultAction;

	/// <summary>
	/// A tap on the dog may interrupt this action.
	/// </summary>
	public bool isActiveAction;

	public ActionCompleteType actionCompleteType;

	public float completeMinValue;

	public float completeMaxValue;

	/// <summary>
	/// Completion bounds passed in the start parameters (minCompleteValue/maxCompleteValue); they
	/// replace completeMinValue/completeMaxValue for one run.
	/// </summary>
	public bool overrideMinMaxValues;

	public float overrideMinValue;

	public float overrideMaxValue;

	public int curLoopCount;

	public int randomLoopCount;

	public bool isFocusActive;

	public bool isHeadActive;

	public bool isTailActive;

	public float tailMinValue;

	/// <summary>
	/// True while the transition clips toward this action's state play.
	/// </summary>
	public bool inTransition;

	public AnimAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer)
	{
		startValue = Util.OptFloat(dogJson, "value", 1);
		maxValue = Util.OptFloat(dogJson, "max_value", startValue);
		stepPositive = Util.OptFloat(dogJson, "step_positive", 0);
		actionCompleteType = Util.OptString(dogJson, "complete_type", "time").Equals("loop") ? ActionCompleteType.Loop : ActionCompleteType.Time;
		completeMinValue = Util.OptFloat(dogJson, "complete_min", 0);
		completeMaxValue = Util.OptFloat(dogJson, "complete_max", completeMinValue);
		tailMinValue = Util.OptFloat(dogJson, "tail_min", 0);
		isFocusActive = Util.OptFloat(dogJson, "focus") != 0;
		isHeadActive = Util.OptFloat(dogJson, "head") != 0;
		isTailActive = Util.OptFloat(dogJson, "tail") != 0;
		isDefaultAction = Util.OptFloat(dogJson, "default") != 0;
		isActiveAction = Util.OptFloat(dogJson, "active") != 0;
		value = (dogCurJson != null) ? Util.OptFloat(dogCurJson, name, startValue) : startValue;
	}

	public override void InitAction(ActionParameters paramsForIniting)
	{
		if (paramsForIniting != null)
		{
			Dictionary<ActionParametersKeys, object> parameters = paramsForIniting.GetParameters();
			if (parameters.ContainsKey(ActionParametersKeys.minCompleteValue) && parameters.ContainsKey(ActionParametersKeys.maxCompleteValue))
			{
				overrideMinMaxValues = true;
				overrideMinValue = Convert.ToSingle(parameters[ActionParametersKeys.minCompleteValue]);
				overrideMaxValue = Convert.ToSingle(parameters[ActionParametersKeys.maxCompleteValue]);
			}
		}
		base.InitAction(paramsForIniting);
	}

	public override void StartAction()
	{
		base.StartAction();
		inTransition = false;
		curLoopCount = 0;
		randomLoopCount = 0;
	}

	/// <summary>
	/// The action's own animation begins (after its transitions): loops are counted from here.
	/// </summary>
	public void StartActionAnim()
	{
		curLoopCount = 0;
	}

	public virtual void UpdateValue()
	{
		if (actionStarted)
		{
			value = startValue;
		}
		else if (value < maxValue)
		{
			value = Math.Min(value + stepPositive, maxValue);
		}
	}

	/// <summary>
	/// An interruption that comes during the transitions waits for them; the transition callback of
	/// the action checks onInterrupt.
	/// </summary>
	public override void StartInterruption()
	{
		if (inTransition)
		{
			return;
		}
		base.StartInterruption();
	}

	protected override void ActionCompleteReset()
	{
		base.ActionCompleteReset();
		overrideMinMaxValues = false;
		inTransition = false;
	}
}
