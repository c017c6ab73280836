using System;
using UnityEngine;

/// <summary>
/// Base of everything a dog does on one animator layer. DogAI keeps the running actions of a layer
/// as a chain: the head (entry 0) and its subAction, whose subAction... Each link knows its parent
/// as globalAction. Only the head is driven by DogAI (Update, clip ends); it passes them down the
/// chain. A finished sub-action reports to its parent (SubActionEnded); a finished head lets the dog
/// pick its next action.
/// </summary>
public class GlobalAction : IAction
{
	public DogAI dog;

	public GameScene gameScene;

	public string actionName { get; set; }

	public int layerIndex;

	/// <summary>
	/// The action this one started and waits for, and the action that started this one.
	/// </summary>
	public GlobalAction subAction;

	public GlobalAction globalAction;

	public bool actionStarted;

	public bool actionEnded;

	/// <summary>
	/// Set while an interruption waits for this action to end; it is called instead of the normal
	/// follow-up once the action completes.
	/// </summary>
	public Action onInterrupt;

	/// <summary>
	/// Seconds left until timerComplete is called; counted down in Update.
	/// </summary>
	public float curTime;

	public Action timerComplete;

	public GlobalAction(DogAI dog, GameScene scene, string name, int layer)
	{
		this.dog = dog;
		gameScene = scene;
		actionName = name;
		layerIndex = layer;
	}

	public virtual bool CanDo(ActionParameters actionParameters = null)
	{
		return true;
	}

	/// <summary>
	/// Called by DogAI.PlayAction once the action is linked into the chain: reads the parameters
	/// (in overrides, before calling this base) and starts the action.
	/// </summary>
	public virtual void InitAction(ActionParameters paramsForIniting)
	{
		actionEnded = false;
		actionStarted = true;
		onInterrupt = null;
		timerComplete = null;
		curTime = 0f;
		StartAction();
		if (!actionEnded && globalAction != null)
		{
			globalAction.SubActionStarted(this);
		}
	}

	public virtual void StartAction()
	{
		dog.isFirstAction[layerIndex] = false;
	}

	/// <summary>
	/// Marks an action that DogAI.SetAction puts in place before the AI runs as the running one.
	/// </summary>
	public void SetToCurrent()
	{
		actionEnded = false;
		actionStarted = true;
		onInterrupt = null;
		globalAction = null;
		subAction = null;
	}

	public virtual void Update()
	{
		if (timerComplete != null)
		{
			curTime -= Time.deltaTime;
			if (curTime <= 0f)
			{
				Action complete = timerComplete;
				timerComplete = null;
				complete();
			}
		}
		if (!actionEnded && subAction != null && !subAction.actionEnded)
		{
			subAction.Update();
		}
	}

	/// <summary>
	/// The animation clip of the layer ended; it belongs to the deepest running action.
	/// </summary>
	public void ClipEndEvent()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.ClipEndEvent();
		}
		else
		{
			ClipEnded();
		}
	}

	public virtual void ClipEnded()
	{
	}

	/// <summary>
	/// Ends this action as soon as it can and then calls interruptComplete (at once if it is not
	/// running).
	/// </summary>
	public void Interrupt(Action interruptComplete)
	{
		if (actionEnded || !actionStarted)
		{
			interruptComplete();
			return;
		}
		onInterrupt = interruptComplete;
		StartInterruption();
	}

	/// <summary>
	/// Default ending for an interruption: the running sub-action is interrupted first, then this one
	/// completes.
	/// </summary>
	public virtual void StartInterruption()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.Interrupt(delegate
			{
				ActionComplete();
			});
		}
		else
		{
			ActionComplete();
		}
	}

	/// <summary>
	/// Whether this running action lets the interruption in; DogAI also checks the interruption's
	/// canNotInterruptActions over the whole chain.
	/// </summary>
	public virtual bool CanInterrupt(Interruption interruption)
	{
		return true;
	}

	/// <summary>
	/// Ends the action. forceComplete ends it quietly (its parent isn't told and no next action is
	/// chosen); otherwise a pending interruption runs, or the parent gets SubActionEnded, or, for the
	/// head, ActionCompleteDefaultEnd (actionDone) or a fresh choice of action.
	/// </summary>
	public virtual void ActionComplete(bool forceComplete = false, bool actionDone = true)
	{
		if (actionEnded)
		{
			return;
		}
		actionEnded = true;
		actionStarted = false;
		timerComplete = null;
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.ActionComplete(true, actionDone);
		}
		ActionCompleteReset();
		Action interrupted = onInterrupt;
		onInterrupt = null;
		GlobalAction parent = globalAction;
		globalAction = null;
		if (forceComplete)
		{
			return;
		}
		if (interrupted != null)
		{
			interrupted();
		}
		else if (parent != null && !parent.actionEnded)
		{
			parent.SubActionEnded(this, actionDone);
		}
		else if (actionDone)
		{
			ActionCompleteDefaultEnd();
		}
		else
		{
			dog.StartNewAction(layerIndex);
		}
	}

	/// <summary>
	/// Clean-up after the action ended, however it ended.
	/// </summary>
	protected virtual void ActionCompleteReset()
	{
	}

	/// <summary>
	/// What the dog does after this action ended normally as the head of its layer.
	/// </summary>
	protected virtual void ActionCompleteDefaultEnd()
	{
		dog.StartNewAction(layerIndex);
	}

	public virtual void SubActionStarted(GlobalAction subAction)
	{
	}

	/// <summary>
	/// By default this action ends with the sub-action it waited for.
	/// </summary>
	public virtual void SubActionEnded(GlobalAction subAction, bool actionDone = true)
	{
		ActionComplete(false, actionDone);
	}

	/// <summary>
	/// The interaction point the action was heading for was taken by another dog.
	/// </summary>
	public virtual void InteractablePointIsBusy()
	{
	}

	public virtual bool EndActionOnDisable()
	{
		return true;
	}

	/// <summary>
	/// The dog was switched off with this action still running.
	/// </summary>
	public virtual void OnDisable()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.OnDisable();
		}
	}

	/// <summary>
	/// The scene's nav mesh became ready while this action was running.
	/// </summary>
	public virtual void NavmeshWaitComplete()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.NavmeshWaitComplete();
		}
	}

	/// <summary>
	/// The dog's AI starts (again) inside this action: place the dog where the action needs it. By
	/// default the dog stays where it is.
	/// </summary>
	public virtual void AIEnabledSetPosAndRotation()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.AIEnabledSetPosAndRotation();
		}
	}

	/// <summary>
	/// The animator started (again) with this action running.
	/// </summary>
	public virtual void AnimStarted()
	{
		if (subAction != null && !subAction.actionEnded)
		{
			subAction.AnimStarted();
		}
	}

	public virtual bool HasStartPosition()
	{
		return false;
	}

	public virtual Vector3 GetStartPosition()
	{
		return dog.transform.position;
	}

	public virtual bool HasStartRotation()
	{
		return false;
	}

	public virtual Quaternion GetStartRotation()
	{
		return dog.transform.rotation;
	}
}
