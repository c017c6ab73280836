using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a dog's Animator: the state each layer plays (body, head, tail), the transition states
/// between actions, walking (speed and heading, and the Walk clip's own) and turning in place, the
/// head's look-at focus, and the root motion DogAI applies in OnAnimatorMove. It also counts each layer's clip time and
/// reports the end of every clip loop to DogAI.AnimationCompleteEvent.
/// </summary>
public class Locomotion
{
	public const float clipLength = 1f;

	/// <summary>
	/// Walk parameter change per second, and the ground speed (per unit of scale) at walk parameter 1.
	/// </summary>
	public const float walkAcceleration = 2f;
	public const float walkSpeedScale = 1.2f;

	/// <summary>
	/// Degrees per second for turning in place and for steering while walking.
	/// </summary>
	public const float turnSpeed = 180f;

	/// <summary>
	/// The body state whose clip carries its own root motion: the dog walks straight ahead at the
	/// walk parameter walkClipSpeed.
	/// </summary>
	public const string walkStateName = "Walk";
	public const float walkClipSpeed = 0.5f;

	private static readonly string[] layerNames = new string[3] { "Body", "Head", "Tail" };

	public readonly int body_layer = 0;
	public readonly int head_layer = 1;
	public readonly int tail_layer = 2;
	public readonly int layerCount = 3;

	public Animator anim;

	public DogFocus focus;

	public bool[] inTransition;

	/// <summary>
	/// The walk parameter: 0 standing, 0.5 DogAI's walk.
	/// </summary>
	public float speed;

	public Vector3 deltaPosition;

	public Quaternion rootRotation;

	private DogAI dog;

	private string[] states;

	private float[] stateTime;

	private Queue<string>[] transitions;

	private Action[] transitionComplete;

	private float walkDirection;

	private float turnLeft;

	private bool isFocusActive;

	public Locomotion(DogAI dog, Animator anim)
	{
		this.dog = dog;
		this.anim = anim;
		inTransition = new bool[layerCount];
		states = new string[layerCount];
		stateTime = new float[layerCount];
		transitions = new Queue<string>[layerCount];
		transitionComplete = new Action[layerCount];
		rootRotation = dog.transform.rotation;
	}

	public bool isWalking
	{
		get { return speed > 0f; }
	}

	public bool isInTurn
	{
		get { return turnLeft != 0f; }
	}

	public bool isBodyInTransition
	{
		get { return inTransition[body_layer]; }
	}

	public void PauseAnim()
	{
		anim.enabled = false;
	}

	public void PlayAnim()
	{
		anim.enabled = true;
	}

	/// <summary>
	/// Plays the action's state on the layer. restart plays it from the start even if it already
	/// plays; tweenTime blends into it. For the body layer the flags switch the head look-at and the
	/// head and tail layers, and the tail wags between tailMinValue and tailMaxValue.
	/// </summary>
	public void Do(string stateName, int layerIndex, bool focusActive, bool headActive, bool restart, bool tailActive, float tweenTime, float tailMinValue, float tailMaxValue)
	{
		transitionComplete[layerIndex] = null;
		inTransition[layerIndex] = false;
		if (restart || states[layerIndex] != stateName)
		{
			Play(stateName, layerIndex, tweenTime);
		}
		if (layerIndex == body_layer)
		{
			isFocusActive = focusActive;
			turnLeft = 0f;
			speed = 0f;
			anim.SetLayerWeight(head_layer, headActive ? 1f : 0f);
			anim.SetLayerWeight(tail_layer, tailActive ? 1f : 0f);
			anim.SetFloat("Tail", UnityEngine.Random.Range(tailMinValue, tailMaxValue));
		}
	}

	private void Play(string stateName, int layerIndex, float tweenTime)
	{
		states[layerIndex] = stateName;
		stateTime[layerIndex] = 0f;
		anim.CrossFadeInFixedTime(stateName, tweenTime, layerIndex);
	}

	/// <summary>
	/// Plays the states named in transitions one clip each (a state the layer already plays is
	/// skipped), then calls complete. A later Do or PlayTransitions on the layer drops complete.
	/// </summary>
	public void PlayTransitions(IList<string> transitions, int layerIndex, Action complete)
	{
		this.transitions[layerIndex] = new Queue<string>(transitions ?? new List<string>());
		transitionComplete[layerIndex] = complete;
		inTransition[layerIndex] = true;
		NextTransition(layerIndex);
	}

	private void NextTransition(int layerIndex)
	{
		Queue<string> queue = transitions[layerIndex];
		while (queue.Count > 0)
		{
			string stateName = queue.Dequeue();
			if (stateName != states[layerIndex])
			{
				Play(stateName, layerIndex, 0f);
				return;
			}
		}
		inTransition[layerIndex] = false;
		Action complete = transitionComplete[layerIndex];
		transitionComplete[layerIndex] = null;
		if (complete != null)
		{
			complete();
		}
	}

	/// <summary>
	/// A transition clip ended.
	/// </summary>
	public void ClipEndEvent(int layerIndex)
	{
		if (inTransition[layerIndex])
		{
			NextTransition(layerIndex);
		}
	}

	/// <summary>
	/// Walk parameters for this frame: speed eases toward targetSpeed, direction is the heading
	/// relative to the dog in degrees. stop lets a slow walk settle to exactly 0.
	/// </summary>
	public void DoWalk(float targetSpeed, float direction, bool stop)
	{
		float step = walkAcceleration * Time.deltaTime;
		speed = Mathf.Clamp(targetSpeed, speed - step, speed + step);
		if (stop && speed < DogAI.animatorSpeedMin)
		{
			speed = 0f;
		}
		walkDirection = direction;
		anim.SetFloat("Speed", speed);
		anim.SetFloat("Direction", direction);
	}

	/// <summary>
	/// Turns the dog in place by direction degrees (positive to the right).
	/// </summary>
	public void SetDirection(float direction)
	{
		turnLeft = direction;
		anim.SetFloat("Direction", direction);
	}

	public void StartTargetFocus(Transform target)
	{
		if (focus == null)
		{
			focus = new GameObject(dog.name + " focus").AddComponent<DogFocus>();
			focus.head = anim.GetBoneTransform(HumanBodyBones.Head);
			focus.transform.position = focus.head.position;
		}
		focus.target = target;
		// Looking at the player (the main camera) makes the dog the focused one.
		if (Camera.main != null && target == Camera.main.transform)
		{
			dog.FocusStarted();
		}
	}

	public void StopTargetFocus()
	{
		if (focus != null)
		{
			focus.target = null;
		}
		if (DogAI.focusedDog == dog)
		{
			dog.FocusEnded();
		}
	}

	/// <summary>
	/// Called by DogAI every frame: counts clip loops, and works out this frame's root motion from
	/// the walk or the turn.
	/// </summary>
	public void Update()
	{
		if (!anim.enabled)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		float step = 0f;
		deltaPosition = Vector3.zero;
		if (isWalking)
		{
			step = Mathf.Clamp(walkDirection, -turnSpeed * deltaTime, turnSpeed * deltaTime);
			walkDirection -= step;
		}
		else if (isInTurn)
		{
			step = Mathf.Clamp(turnLeft, -turnSpeed * deltaTime, turnSpeed * deltaTime);
			turnLeft -= step;
		}
		rootRotation = dog.transform.rotation * Quaternion.Euler(0f, step, 0f);
		if (isWalking)
		{
			deltaPosition = rootRotation * Vector3.forward * (speed * walkSpeedScale * dog.transform.localScale.x * deltaTime);
		}
		else if (states[body_layer] == walkStateName && !inTransition[body_layer])
		{
			deltaPosition = rootRotation * Vector3.forward * (walkClipSpeed * walkSpeedScale * dog.transform.localScale.x * deltaTime);
		}
		// A step ends on the walkable floor, as the navigation mesh keeps the dog in the room.
		Vector3 next = dog.transform.position + deltaPosition;
		NavMeshHit hit;
		if (deltaPosition != Vector3.zero && NavMesh.SamplePosition(next, out hit, 1f, dog.agent.areaMask))
		{
			deltaPosition += new Vector3(hit.position.x - next.x, 0f, hit.position.z - next.z);
		}
		for (int i = 0; i < layerCount; i++)
		{
			if (states[i] == null)
			{
				continue;
			}
			stateTime[i] += deltaTime * anim.speed;
			if (stateTime[i] >= clipLength)
			{
				stateTime[i] -= clipLength;
				dog.AnimationCompleteEvent(layerNames[i]);
			}
		}
	}

	/// <summary>
	/// The head looks at the focus object while focusing and while the body's action allows it.
	/// </summary>
	public void OnAnimatorIK(int layerIndex)
	{
		if (layerIndex != body_layer)
		{
			return;
		}
		bool looking = isFocusActive && focus != null && focus.target != null;
		anim.SetLookAtWeight(looking ? 1f : 0f);
		if (looking)
		{
			anim.SetLookAtPosition(focus.transform.position);
		}
	}
}
