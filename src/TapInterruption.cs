/*
 * Runs a session in which the dog faces the camera and reacts to swipe gestures. Starting stops
 * the dog, triples its animator speed and turns it toward the camera. Once the looping Tap
 * sub-action starts, the speed is restored and any gesture queued meanwhile is played. Each
 * reaction returns to Tap; ten idle seconds in Tap, or a failed return, ends the session, and
 * completion unhooks the static handlers and resets mood progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TapInterruption : Interruption
{
	public string targetAnimName = string.Empty;

	public string targetGestureName = string.Empty;

	public float minValue = 1f;

	public float maxValue = 1f;

	public static readonly float timeForWaiting = 10f;

	public float idleTime;

	public bool canDoGesture;

	public bool canDoActions;

	/// <summary>
	/// -1 marks that the animator is not sped up; a positive value is the speed to restore.
	/// </summary>
	private float dogDefaultAnimSpeed = -1f;

	private bool allowTurn;

	private static Dictionary<string, int> acx;

	private static Dictionary<string, int> acy;

	public TapInterruption(DogAI dog, GameScene scene, string name, int layer)
		: base(dog, scene, name, layer)
	{
	}

	public override void StartAction()
	{
		base.StartAction();
		canDoActions = false;
		SetListeners();
		DogAI.playingDog = dog;
		if (dog.IsMoving())
		{
			dog.StopMoving(StartTap);
		}
		else
		{
			StartTap();
		}
	}

	public void SetListeners()
	{
		SwipeManager.OnGestureStart = OnGestureStart;
		SwipeManager.OnGestureEnd = OnGestureEnd;
	}

	public void StartTap()
	{
		dogDefaultAnimSpeed = dog.locomotion.anim.speed;
		dog.locomotion.anim.speed = dogDefaultAnimSpeed * 3f;
		dog.PlayAction(dog.GetActionByType<TurnStandAction>(), new ActionParameters().Append(ActionParametersKeys.targetPoint, Camera.main.transform.position));
		InputController.instance.OnRotateStop += CheckAngle;
	}

	public override void SubActionEnded(GlobalAction subAction, bool actionDone = true)
	{
		// Any reaction or turn that ends sends the dog back to Tap with -1 bounds and restarts the
		// ten-second idle countdown. If Tap cannot be forced, the session ends.
		if (!(subAction.actionName == "Tap"))
		{
			canDoActions = true;
			idleTime = timeForWaiting;
			if (!dog.ForceDoAction("Tap", dog.locomotion.body_layer, subAction, new ActionParameters().Append(ActionParametersKeys.minCompleteValue, -1).Append(ActionParametersKeys.maxCompleteValue, -1)))
			{
				ActionComplete(false);
			}
		}
	}

	public override void SubActionStarted(GlobalAction subAction)
	{
		base.SubActionStarted(subAction);
		if (!subAction.actionName.Equals("Tap"))
		{
			return;
		}
		if (dogDefaultAnimSpeed > 0f)
		{
			dog.locomotion.anim.speed = dogDefaultAnimSpeed;
			dogDefaultAnimSpeed = -1f;
		}
		dog.locomotion.StartTargetFocus(Camera.main.transform);
		// A gesture that arrived before canDoActions was set is still pending here and is played
		// now.
		if (!(targetAnimName != string.Empty))
		{
			return;
		}
		dog.ForceDoAction(targetAnimName, dog.locomotion.body_layer, subAction, new ActionParameters().Append(ActionParametersKeys.minCompleteValue, minValue).Append(ActionParametersKeys.maxCompleteValue, maxValue));
		MoodUpdate(targetGestureName);
		targetAnimName = string.Empty;
		targetGestureName = string.Empty;
	}

	public void NoInteraction()
	{
		DogAI.playingDog = null;
		dog.locomotion.StopTargetFocus();
		ActionComplete(false);
	}

	public override void Update()
	{
		base.Update();
		// The idle countdown runs only while Tap itself is the sub-action, so time spent in
		// reactions does not count.
		if (subAction != null && subAction.actionName == "Tap" && idleTime > 0f)
		{
			idleTime -= Time.deltaTime;
			if (idleTime <= 0f)
			{
				NoInteraction();
			}
		}
		// allowTurn is cleared only when Tap is running, so a rotation stop during a reaction
		// waits until Tap resumes.
		if (!allowTurn || subAction == null || !(subAction.actionName == "Tap"))
		{
			return;
		}
		// This is the camera's bearing in the dog's local frame: atan2(x, z) gives 0 straight
		// ahead and positive to the right. Beyond 30 degrees either way, the dog turns to face the
		// camera.
		Vector3 lhs = Quaternion.Inverse(dog.transform.rotation) * (Camera.main.transform.position - dog.transform.position);
		float cameraBearing = Mathf.Atan2(lhs.x, lhs.z) * 180f / (float)Math.PI;
		if (cameraBearing > 30f || cameraBearing < -30f)
		{
			dog.ForceDoAction<TurnTapAction>(dog.locomotion.body_layer, subAction, new ActionParameters().Append(ActionParametersKeys.targetPoint, Camera.main.transform.position).Append(ActionParametersKeys.minCompleteValue, 1).Append(ActionParametersKeys.maxCompleteValue, 1));
		}
		allowTurn = false;
	}

	public void CheckAngle()
	{
		allowTurn = true;
	}

	public void OnGestureEnd(string gestureName)
	{
		if (subAction == null)
		{
			return;
		}
		// Releasing the love gesture ends the open-ended TapLove reaction, which was started with
		// -1 bounds.
		if (gestureName == "love" && subAction.actionName == "TapLove")
		{
			dog.ForceDoAction("Tap", dog.locomotion.body_layer, subAction, new ActionParameters().Append(ActionParametersKeys.minCompleteValue, -1).Append(ActionParametersKeys.maxCompleteValue, -1));
		}
	}

	public void OnGestureStart(string gestureName)
	{
		int body_layer = dog.locomotion.body_layer;
		targetAnimName = string.Empty;
		targetGestureName = gestureName;
		minValue = 1f;
		maxValue = 1f;
		// Each case picks a reaction clip. For "click", SwipeBark has a 1/3 chance and each of the
		// four tap variants has 1/6.
		switch (gestureName)
		{
		case "up":
		{
			int variant = UnityEngine.Random.Range(0, 2);
			switch (variant)
			{
			case 0:
				targetAnimName = "SwipeUp1";
				break;
			case 1:
				targetAnimName = "SwipeUp2";
				break;
			}
			break;
		}
		case "down":
			targetAnimName = "SwipeDown";
			break;
		case "left":
			targetAnimName = "SwipeLeft";
			break;
		case "right":
			targetAnimName = "SwipeRight";
			break;
		case "click":
		{
			int variant = UnityEngine.Random.Range(0, 3);
			switch (variant)
			{
			case 0:
				targetAnimName = "SwipeBark";
				break;
			case 1:
				variant = UnityEngine.Random.Range(0, 2);
				switch (variant)
				{
				case 0:
					targetAnimName = "SwipeTapLeft1";
					break;
				case 1:
					targetAnimName = "SwipeTapRight1";
					break;
				}
				break;
			case 2:
				variant = UnityEngine.Random.Range(0, 2);
				switch (variant)
				{
				case 0:
					targetAnimName = "SwipeTapLeft2";
					break;
				case 1:
					targetAnimName = "SwipeTapRight2";
					break;
				}
				break;
			}
			break;
		}
		case "love":
			targetAnimName = "TapLove";
			minValue = (maxValue = -1f);
			break;
		case "unknown":
			targetAnimName = "SwipeConfuse";
			break;
		}
		// Before the first Tap starts, the choice is left set for SubActionStarted to play.
		if (!canDoActions)
		{
			return;
		}
		if (subAction != null)
		{
			// Only Tap, a confused reaction, or a TapLove that differs from the new target may be
			// replaced; during any other reaction the gesture is dropped.
			if (subAction.actionName.Contains("SwipeConfuse") || (subAction.actionName.Contains("TapLove") && subAction.actionName != targetAnimName) || subAction.actionName == "Tap")
			{
				dog.ForceDoAction(targetAnimName, body_layer, subAction, new ActionParameters().Append(ActionParametersKeys.minCompleteValue, minValue).Append(ActionParametersKeys.maxCompleteValue, maxValue));
				MoodUpdate(targetGestureName);
			}
		}
		targetAnimName = string.Empty;
		targetGestureName = string.Empty;
	}

	private void MoodUpdate(string gestureName)
	{
		// Mood feedback is given only for the focused dog and for gestures other than click and
		// unknown.
		if (!(DogAI.focusedDog == dog) || gestureName == "click" || gestureName == "unknown")
		{
			return;
		}
		// The int overload of Random.Range excludes its upper limit, giving 3 to 6 smiles. Each
		// smile is placed within a tenth of the screen size around the centre, with a delay of up
		// to 1.8 s.
		int smileCount = UnityEngine.Random.Range(3, 7);
		GameObject original = Resources.Load<GameObject>("Prefabs/HappySmile");
		for (int i = 0; i < smileCount; i++)
		{
			GameObject gameObject = NGUITools.AddChild(InputController.GetInstance().uiCamera.gameObject, original);
			MoodObject component = gameObject.GetComponent<MoodObject>();
			Vector2 vector = new Vector2(Screen.width / 2, Screen.height / 2);
			float delay = UnityEngine.Random.Range(0f, 1.8f);
			vector.x += UnityEngine.Random.Range(-Screen.width / 10, Screen.width / 10);
			vector.y += UnityEngine.Random.Range(-Screen.height / 10, Screen.height / 10);
			Vector2 worldPos = InputController.GetInstance().uiCamera.ScreenToWorldPoint(vector);
			component.Init(dog, worldPos, MoodObject.happySmileStr, delay);
		}
		if (!dog.dogData.hasMood)
		{
			// Progress grows by the number of smiles; reaching DogMoodProgress.stepsCount triggers
			// MoodChanged.
			dog.moodProgress += smileCount;
			if (dog.moodProgress >= DogMoodProgress.stepsCount)
			{
				dog.MoodChanged();
			}
		}
	}

	protected override void ActionCompleteReset()
	{
		base.ActionCompleteReset();
		InputController.instance.OnRotateStop -= CheckAngle;
		SwipeManager.OnGestureStart = null;
		SwipeManager.OnGestureEnd = null;
		targetAnimName = string.Empty;
		canDoActions = false;
		if (dogDefaultAnimSpeed > 0f)
		{
			dog.locomotion.anim.speed = dogDefaultAnimSpeed;
			dogDefaultAnimSpeed = -1f;
		}
		// Mood progress is reset at every session end, but the on-screen bar is reset only when
		// this dog is focused.
		dog.moodProgress = 0;
		if (DogAI.focusedDog == dog)
		{
			gameScene.dogMoodProgress.SetValue(0f);
		}
	}
}
