/*
 * Drives one dog in the scene. InitDog builds the navigation components, animator overrides, skin
 * and bubble, and turns the action JSON into per-layer trees; it then leaves the object inactive
 * until WaitForSceneNavmeshComplete turns it back on. StartAI places the dog and restarts the
 * once-a-second need decay. Two Update calls later StartAnim plays whatever was queued while
 * animation was off, or picks a new action by a weighted random walk down the tree. Per layer,
 * curAction holds a chain of running GlobalActions, each later entry linked as subAction of the
 * one before. Touch and drag input feed bubbles, happiness and the shared playingDog, and the
 * NavMeshAgent's desired velocity becomes walk parameters, with stall and turn counters reporting
 * when the dog cannot move.
 */
using data;
using manager;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;

/// <summary>
/// Unity adds the BoxCollider that GetDogComponents resizes and UpdateCollider fits to the baked
/// body mesh.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DogAI : Egg
{
	/// <summary>
	/// Shared by all dogs: set by FocusStarted and cleared by FocusEnded, whichever dog calls it.
	/// </summary>
	public static DogAI focusedDog;
	/// <summary>
	/// Shared by all dogs: the one dog in tap play. Update and SetPlaying end the previous dog's
	/// TapInterruption before taking its place.
	/// </summary>
	public static DogAI playingDog;

	public static readonly string BASE_ANIM_LABRADOR = "labrador";
	public static readonly string BASE_ANIM_DACHSHUND = "dachshund";


	public List<Util.MaterialData> rendererMaterials;
	/// <summary>
	/// Filled with Dictionary.Add in InitDog, so running InitDog twice on the same object throws on
	/// the repeated renderer keys.
	/// </summary>
	public Dictionary<Renderer, List<Util.MaterialData>> childRenderers = new Dictionary<Renderer, List<Util.MaterialData>>();

	/// <summary>
	/// Seconds after a tap in which a second tap still counts as a double tap.
	/// </summary>
	private readonly float MAX_TOUCH_TIME = 0.3f;
	/// <summary>
	/// Percentage of maxClaimCoin that walletBudget must reach for the coin bubble. For example, 45
	/// of 150 coins is 30%, so the bubble shows.
	/// </summary>
	private readonly static int COIN_TO_CLAIM_COUNT_PROCENT = 30;
	/// <summary>
	/// Invoke and CancelInvoke find the method by this string, so it must match the method name
	/// exactly.
	/// </summary>
	private readonly static string updatePriorityMethodName = "UpdatePrioritiesTimerComplete";

	/// <summary>
	/// Hunger and happiness lost every second: a full meter of 100 reaches the bubbles' 30% in
	/// under five minutes.
	/// </summary>
	private const float needLossPerSecond = 0.25f;

	/// <summary>
	/// Arrays indexed by layer, sized to locomotion.layerCount in GetActions. This one holds the
	/// tree nodes excluded from the pick that is in progress.
	/// </summary>
	public IList<IAnimAction>[] blockedActions;
	public IList<IAnimAction>[] actionsToChoose;
	public IList<AnimAction>[] allActions;
	public IList<Interruption>[] allInterruptions;
	/// <summary>
	/// Per layer, the running chain: index 0 is the outermost action, and each later entry is the
	/// subAction of the live entry before it.
	/// </summary>
	public IList<GlobalAction>[] curAction;

	/// <summary>
	/// When set for a layer, StartNewAction blocks it and resumes the pick from its parent
	/// category.
	/// </summary>
	public AnimAction[] curAnimAction;
	public IAnimAction[] rootAction;

	public bool[] isFirstAction;

	/// <summary>
	/// Raw per-layer action JSON taken from dogData; only the body and head layers are filled.
	/// </summary>
	public IDictionary[] dogActions;
	public IDictionary[] dogCurActions;

	private GameObject shadowProjector;
	private GameObject shadowReceiver;

	public DogBubbleScript bubbleScript;

	public float footOffset;
	private bool pathCompleted = false;
	private bool isDisabled = false;
	private bool isStarted = false;
	/// <summary>
	/// Set by BanCarving and cleared by UnBanCarving; while set, SetStaticObject leaves the agent
	/// running.
	/// </summary>
	private bool ban = false;

	/// <summary>
	/// Touch state for one press on the dog, reset by MouseDown and MouseUp and advanced by
	/// MouseDrag.
	/// </summary>
	private bool touchIsOnDog = false;
	private bool dragDetected = false;
	private bool longTouchDetected = false;

	private float dragDist = 0;
	private float dragTime = 0;
	private Vector2 prevMousePosition;

	/// <summary>
	/// Start pose asked for by the PlayActionInPose variants before animation starts; StartAI reads
	/// it and then clears it.
	/// </summary>
	private bool hasStartPosition = false;
	private Vector3 targetStartPosition;
	private bool hasStartRotation = false;
	private Quaternion targetStartRotation;

	public NavMeshObstacle agentObstacle { get; set; }
	public NavMeshAgent agent { get; set; }

	public BoxCollider agentcollider { get; set; }

	public Locomotion locomotion { get; set; }

	public DogSound dogSound { get; set; }

	public GameScene gameScene { get; set; }

	public static readonly float aiStartDelay = 0.15f;
	private int m_updateCount;
	private Transform m_target;
	private Vector3 m_lastTargetPosition;
	private Quaternion m_lastTargetRotation;
	/// <summary>
	/// Per-layer action queued while animStarted is false. startInAction marks an action placed by
	/// SetAction that resumes itself, as opposed to one that StartAnim must play.
	/// </summary>
	private bool[] startInAction;
	private bool animStarted = false;
	private GlobalAction[] startAction;
	private ActionParameters[] startActionParams;

	public BaseParticleSystem levelUpParticles;

	public UnityEngine.Object[] ownAnimations;

	public Dictionary<string, Material> ownMaterials;

	/// <summary>
	/// Tap timing read in Update: MouseUp sets isTouch and counts taps, and the window closes after
	/// MAX_TOUCH_TIME.
	/// </summary>
	private float touchDuration = 0;
	private int touchCount = 0;
	private bool isTouch = false;

	public SkinnedMeshRenderer meshR;
	public Mesh updateMesh;

	/// <summary>
	/// Reset to zero by FocusEnded.
	/// </summary>
	public int moodProgress = 0;

	public Vector3 dogVelocity { get; set; }

	public float radius
	{
		get
		{
			// Agent radius in world units, since the agent's radius is scaled by the x scale; it
			// is 0 before an agent exists.
			return (agent != null) ? agent.radius * transform.localScale.x : 0;
		}
	}

	/// <summary>
	/// Two-frame countdown set by StartAI; StartAnim runs when it reaches zero.
	/// </summary>
	private bool waitForStart;
	private int frameCount;

	private Animator dogAnimator;

	public Transform massCenter;

	public BaseParticleSystem happyParticles;

	/// <summary>
	/// Fills in the body layer and its outermost action as defaults, then forces the first action
	/// of type T in that layer.
	/// </summary>
	public bool ForceDoAction<T>(int layerIndex = -1, GlobalAction insteadOfAction = null, ActionParameters actionParameters = null)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		if (insteadOfAction == null)
		{
			insteadOfAction = GetCurGlobalAction(layerIndex);
		}
		return ForceDoAction(GetActionByType<T>(layerIndex), insteadOfAction, actionParameters);
	}

	/// <summary>
	/// Same as the generic overload, but looks the action up by name among the layer's leaf
	/// actions.
	/// </summary>
	public bool ForceDoAction(string actionName, int layerIndex = -1, GlobalAction insteadOfAction = null, ActionParameters actionParameters = null)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		if (insteadOfAction == null)
		{
			insteadOfAction = GetCurGlobalAction(layerIndex);
		}
		return ForceDoAction(GetActionByName(actionName, layerIndex), insteadOfAction, actionParameters);
	}

	/// <summary>
	/// Replaces insteadOfAction with targetAction, but only if insteadOfAction is somewhere in the
	/// target layer's running chain. When the chain is empty the target plays at once. A true
	/// result means the interruption was started, not that the target will play.
	/// </summary>
	private bool ForceDoAction(GlobalAction targetAction, GlobalAction insteadOfAction, ActionParameters actionParameters)
	{
		if (targetAction == null)
		{
			return false;
		}
		if (actionParameters == null)
		{
			actionParameters = new ActionParameters();
		}
		// The flag is added before CanDo, so the target's check sees that this is a forced
		// request.
		actionParameters.Append(ActionParametersKeys.isForce, true);
		if (targetAction.CanDo(actionParameters))
		{
			GlobalAction curAction = GetCurGlobalAction(targetAction.layerIndex);
			if (curAction != null)
			{
				do
				{
					if (curAction == insteadOfAction)
					{
						curAction.Interrupt(delegate
						{
							// If the target cannot play once the interruption is done, the body
							// layer picks a fresh action rather than stay idle.
							if (!PlayAction(targetAction, actionParameters) && targetAction.layerIndex == locomotion.body_layer)
							{
								StartActions();
							}
						});
						return true;
					}
					curAction = curAction.subAction;
				}
				while (curAction != null);
				// insteadOfAction was not in the chain, so nothing is interrupted.
				return false;
			}
			else
			{
				PlayAction(targetAction, actionParameters);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The order matters here. GetActions needs locomotion for the layer count, and InitAnimation
	/// replaces the base controller set when locomotion is created. WaitForSceneNavmesh deactivates
	/// the object; on a first init OnDisable returns early because Start has not run yet.
	/// </summary>
	public void InitDog(BirdData data, UnityEngine.Object[] ownAnims, Dictionary<string, Material> ownMats)
	{
		if (gameScene == null)
		{
			gameScene = GameScene.instance;
		}
		GetDogComponents();
		dogData = data;
		dogData.InitDogBeheviours();
		ownAnimations = ownAnims;
		ownMaterials = ownMats;
		// int.Parse throws if specie is not an integer string; the same index into the species
		// list is used by InitAnimation.
		name = "Dog" + dogData.userBirdId + ": " + DataManager.GetInstanse().userData.configData.specie[int.Parse(dogData.specie)].name + ": " + dogData.behavior;
		transform.position = Vector3.zero;
		if (dogData.age == BirdData.adult)
		{
			agent.areaMask = Util.adultAreaMask;
		}
		else
		{
			agent.areaMask = Util.childAreaMask;
		}
		// Locomotion is built only once, so a second InitDog reuses the existing one and does not
		// increase birdcounter.
		if (locomotion == null)
		{
			Animator anim = GetComponent<Animator>();
			anim.runtimeAnimatorController = Resources.Load("Animation/Controller/base-controller") as RuntimeAnimatorController;
			gameScene.birdcounter++;
			locomotion = new Locomotion(this, anim);
		}
		GetActions();
		// Start, and with it StartAI, waits until WaitForSceneNavmeshComplete reactivates the
		// object.
		WaitForSceneNavmesh();
		InitAnimation();
		InitSkin();
		InitBubble();

		Renderer[] childs = gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < childs.Length; i++)
		{
		    // A new list is made for each renderer, so each dictionary entry has its own colors
		    // and rendererMaterials ends up holding the last renderer's list.
		    this.rendererMaterials = new List<Util.MaterialData>();

            Renderer r = childs[i];
			for (int j = 0; j < r.materials.Length; j++)
			{
				if (Util.CheckForSpecialShader(r, j, false))
					continue;
				rendererMaterials.Add(new Util.MaterialData(r.materials[j].color));
			}
			childRenderers.Add(r, rendererMaterials);
		}

		// FindChild returns null when there is no camera_focus child, and CreateLevelUpParticles
		// reads massCenter.
		massCenter = transform.FindChild("camera_focus");
	}

	public void WaitForSceneNavmesh ()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The override controller swaps clips by name: first every clip of the shared set for
	/// animationBase, then the dog's own clips. A clip of the dog's own with the same name
	/// therefore wins, and null entries are skipped.
	/// </summary>
	public void InitAnimation()
	{
		dogAnimator = GetComponent<Animator>();
		dogAnimator.runtimeAnimatorController = gameScene.dogRunTimeAnimatorController;
		AnimatorOverrideController overrideController = new AnimatorOverrideController();
		overrideController.runtimeAnimatorController = dogAnimator.runtimeAnimatorController;
		overrideController.name = "Controller " + DataManager.GetInstanse().userData.configData.specie[int.Parse(dogData.specie)].name;
		for (int i = 0; i < DataManager.GetInstanse().anim[dogData.animationBase].Length; i++)
		{
			overrideController[DataManager.GetInstanse().anim[dogData.animationBase][i].name] = (AnimationClip)DataManager.GetInstanse().anim[dogData.animationBase][i];
		}
		for (int i = 0; i < ownAnimations.Length; i++)
		{
			if (ownAnimations[i] != null)
			{
				overrideController[ownAnimations[i].name] = (AnimationClip)ownAnimations[i];
			}
		}
		dogAnimator.runtimeAnimatorController = overrideController;
	}

	/// <summary>
	/// Expects a grandchild named exactly skin; the search stops at the first one found. Without
	/// one, skinnedMeshObj stays null and reading its renderers throws.
	/// </summary>
	public void InitSkin()
	{

		string skin = "skin";
		GameObject skinnedMeshObj = null;
		GameObject childObj = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			childObj = transform.GetChild(i).gameObject;
			for (int j = 0; j < childObj.transform.childCount; j++)
			{
				if (childObj.transform.GetChild(j).name.Equals(skin))
				{
					skinnedMeshObj = childObj.transform.GetChild(j).gameObject;
					break;
				}
			}
			if (skinnedMeshObj != null)
			{
				break;
			}
		}
		try
		{
			string collarName = "collar";
			GameObject collarMeshObj = null;

			// The first direct child whose name contains collar wins; among grandchildren the
			// inner loop does not break, so the last match in that child wins. Any failure here,
			// such as no collar or no collar material, is only logged.
			for (int i = 0; i < transform.childCount; i++)
			{
				childObj = transform.GetChild(i).gameObject;
				if (childObj.name.Contains(collarName))
				{
					collarMeshObj = transform.Find(childObj.name).gameObject;
					break;
				}
				for (int j = 0; j < childObj.transform.childCount; j++)
				{
					if (childObj.transform.GetChild(j).name.Contains(collarName))
					{
						collarMeshObj = childObj.transform.Find(childObj.transform.GetChild(j).name).gameObject;
					}
				}
				if (collarMeshObj != null)
				{
					break;
				}
			}
			collarMeshObj.GetComponent<SkinnedMeshRenderer>().material = ownMaterials[collarName];
		}
		catch (Exception e)
		{
			UnityEngine.Debug.Log("no collar on dog " + e.StackTrace);
		}

		SkinnedMeshRenderer[] smr = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		SkinnedMeshRenderer[] types = skinnedMeshObj.GetComponentsInChildren<SkinnedMeshRenderer>();

		// Every skinned renderer under the skin object gets the dog's texture material; an empty
		// texture name keeps the prefab material.
		for (int i = 0; i < types.Length; i++)
		{
			if (!dogData.dogTextureName.Equals(string.Empty))
			{
				types[i].material = ownMaterials[dogData.dogTextureName];
			}
		}
	}

	public void InitBubble()
	{
		// The bubble is parented to the UI camera rather than the dog and starts hidden until
		// SetStates shows it.
		bubbleScript = (Instantiate(Resources.Load("Prefabs/Dog Bubble"))as GameObject).GetComponent<DogBubbleScript>();
		bubbleScript.transform.parent = InputController.GetInstance().uiCamera.transform;
		bubbleScript.HideBubble();
	}

	/// <summary>
	/// Ends the current body-layer chain whatever the new action's layer is, then makes the action
	/// the only entry of its layer. startInAction tells StartAI and StartAnim to let the action
	/// place and resume itself instead of playing it anew.
	/// </summary>
	public void SetAction(GlobalAction action)
	{
		GlobalAction curAction = GetCurGlobalAction();
		if (curAction != null)
		{
			curAction.ActionComplete(true, true);
		}
		int layerIndex = action.layerIndex;
		startInAction[layerIndex] = true;
		startAction[layerIndex] = action;
		startActionParams[layerIndex] = null;
		hasStartPosition = false;
		hasStartRotation = false;
		action.SetToCurrent();
		this.curAction[layerIndex].Clear();
		this.curAction[layerIndex].Add(action);
	}

	/// <summary>
	/// The current action is notified before reactivation; reactivation then leads to Start on the
	/// first time, or to OnEnable and StartAI later.
	/// </summary>
	public void WaitForSceneNavmeshComplete()
	{
		GlobalAction curAction = GetCurGlobalAction();
		if (curAction != null)
		{
			curAction.NavmeshWaitComplete();
		}
		gameObject.SetActive(true);
	}

	void Start ()
	{
		isStarted = true;
		StartAI ();
	}

	/// <summary>
	/// Calling UpdatePrioritiesTimerComplete starts a fresh one-second Invoke chain, which
	/// OnDisable cancels, so each enable runs one chain. Animation stays paused until StartAnim,
	/// two Update calls later.
	/// </summary>
	public void StartAI ()
	{
		this.UpdatePrioritiesTimerComplete();
		locomotion.PauseAnim();
		Transform foot = dogAnimator.GetBoneTransform(HumanBodyBones.RightHand);
		// Height of the right-hand bone above the root, taken while the animation is paused.
		footOffset = foot.position.y - transform.position.y;
		bool startInAction = this.startInAction[locomotion.body_layer];
		GlobalAction startAction = this.startAction[locomotion.body_layer];
		GlobalAction curAction = GetCurGlobalAction();
		if (startAction != null)
		{
			if (startInAction)
			{
				startAction.AIEnabledSetPosAndRotation();
			}
			else
			{
				// Pose order: the action's own start pose, then a pose asked for through
				// PlayActionInPose, then a default. A requested position with no navmesh within 5
				// units falls back to the default.
				if (startAction.HasStartPosition())
				{
					SetPosition(startAction.GetStartPosition());
				}
				else if (this.hasStartPosition)
				{
					if (!SetPosition(targetStartPosition))
					{
						InitDefaultPosition();
					}
				}
				else
				{
					InitDefaultPosition();
				}
				if (startAction.HasStartRotation())
				{
					SetRotation(startAction.GetStartRotation());
				}
				else if (this.hasStartRotation)
				{
					SetRotation(targetStartRotation);
				}
				else
				{
					InitDefaultRotation();
				}
			}
		}
		else if (curAction != null && !curAction.actionEnded)
		{
			curAction.AIEnabledSetPosAndRotation();
		}
		else
		{
			InitDefaultPosition();
			InitDefaultRotation();
		}
		this.hasStartPosition = false;
		this.hasStartRotation = false;
		waitForStart = true;
		frameCount = 2;
		// Warp moves the agent to the chosen position without pathing there.
		agent.Warp(transform.position);
	}

	public void InitDefaultPosition()
	{
		// In tutorial mode the dog is placed inside the tutorialbounds box, using its y rotation
		// and x scale; otherwise anywhere on the dog's area mask.
		if (InputController.instance.isTutorialMode)
		{
			GameObject tutorialBounds = GameObject.Find("tutorialbounds");
			if (tutorialBounds != null)
			{
				BoxCollider bounds = tutorialBounds.GetComponent<BoxCollider>();
				Bounds tb = new Bounds(bounds.center, bounds.size);
				SetPositionInBounds(tb, tutorialBounds.transform.position, tutorialBounds.transform.eulerAngles.y, tutorialBounds.transform.localScale.x);
				return;
			}
		}
		SetRandomPosition();
	}

	public void InitDefaultRotation()
	{
		SetRandomRotation();
	}

	public void SetRandomPosition()
	{
		transform.position = Util.GetRandomPosition(agent.areaMask);
	}

	/// <summary>
	/// Snaps to the nearest navmesh point within 5 units on the agent's area mask. It returns false
	/// and leaves the position unchanged when there is none.
	/// </summary>
	public bool SetPosition(Vector3 position)
	{
		NavMeshHit hit;
		if (NavMesh.SamplePosition(position, out hit, 5, agent.areaMask))
		{
			transform.position = hit.position;
			return true;
		}
		return false;
	}

	public void SetPositionInBounds(Bounds bounds, Vector3 objectWithBoundsPosition, float objectRotation = 0, float objectScale = 1)
	{
		transform.position = Util.GetPositionInBounds(bounds, objectWithBoundsPosition, objectRotation, objectScale, agent.areaMask);
	}

	public void SetRandomRotation()
	{
		transform.rotation = GetRandomRotation();
	}

	public void SetRotation(Quaternion rotation)
	{
		transform.rotation = rotation;
	}

	/// <summary>
	/// Once animStarted is true, PlayAction plays instead of queueing. A resumed body action only
	/// gets AnimStarted, while fresh queued actions are played on every layer. The queue is always
	/// cleared afterwards.
	/// </summary>
	public void StartAnim()
	{
		animStarted = true;
		locomotion.PlayAnim();
		GlobalAction curAction = GetCurGlobalAction();
		if (startAction[locomotion.body_layer] != null)
		{
			if (startInAction[locomotion.body_layer])
			{
				startAction[locomotion.body_layer].AnimStarted();
			}
			else
			{
				for (int i = 0; i < startAction.Length; i++)
				{
					if (startAction[i] != null)
					{
						PlayAction(startAction[i], startActionParams[i]);
					}
				}
			}
		}
		else if (curAction != null && !curAction.actionEnded)
		{
			curAction.AnimStarted();
		}
		else
		{
			// Nothing was queued and nothing is running, so the body layer chooses a new action.
			StartActions();
		}
		for (int i = 0; i < startAction.Length; i++)
		{
			startAction[i] = null;
			startActionParams[i] = null;
		}
	}

	public void OnDestroy()
	{
		if (bubbleScript != null && bubbleScript.gameObject != null)
		{
			Destroy(bubbleScript.gameObject);
		}
		if (locomotion != null)
		{
			// When OnDisable has already ended the actions, they are not ended a second time.
			if (!isDisabled)
			{
				EndActions();
			}
			if (locomotion.focus != null)
			{
				Destroy(locomotion.focus.gameObject);
			}
		}
		CancelInvoke();
	}

	public void OnDisable ()
	{
		// Before the first Start this does nothing, which covers the deactivation in InitDog.
		if (!isStarted)
		{
			return;
		}
		if (bubbleScript != null && bubbleScript.gameObject != null)
		{
			bubbleScript.HideBubble();
		}
		DisableActions();
		GlobalAction curAction = GetCurGlobalAction();
		// The running action decides whether a disable ends the whole chain. isDisabled keeps
		// OnDestroy from ending it again.
		if (curAction != null && curAction.EndActionOnDisable())
		{
			EndActions();
			isDisabled = true;
		}
		CancelInvoke(updatePriorityMethodName);
		ParticlesManager.GetInstance().RemoveParticles(levelUpParticles, true);
		// While the dog is disabled, PlayAction calls are queued for the next StartAnim.
		animStarted = false;
	}

	public void OnEnable ()
	{
		if (!isStarted)
		{
			return;
		}
		StartAI ();
	}

	/// <summary>
	/// The NavMeshAgent is the one enabled at the start. The carving obstacle is set up but
	/// disabled until SetStaticObject swaps the two.
	/// </summary>
	public void GetDogComponents()
	{
		agentcollider = GetComponent<BoxCollider>();
		agentcollider.size = new Vector3(0.5f, 1, 1);
		agentObstacle = GetComponent<NavMeshObstacle>();
		if (agentObstacle == null)
		{
			agentObstacle = gameObject.AddComponent<NavMeshObstacle>();
		}
		agentObstacle.carving = true;
		agentObstacle.carvingMoveThreshold = 0.1f;
		agentObstacle.carveOnlyStationary = true;
		agentObstacle.carvingTimeToStationary = 0.1f;
		agentObstacle.enabled = false;
		agent = GetComponent<NavMeshAgent>();
		if (agent == null)
		{
			agent = gameObject.AddComponent<NavMeshAgent>();
		}
		agent.enabled = true;
		agent.updateRotation = false;
		agent.stoppingDistance = 0.1f * transform.localScale.x;
		agent.speed = 0.6f * transform.localScale.x;
		agent.height = 0.5f;
		agent.radius = 0.3f;
		// Obstacle width is twice the scaled radius less 0.28. At scale 1: 2 × (0.3 − 0.28) =
		// 0.04. At scale 0.9 the result is negative, so 0.001 is used.
		float size = 2 * (agent.radius * transform.localScale.x - 0.28f);
		float height = agentcollider.bounds.size.y;
		agentObstacle.size = new Vector3(((size <= 0) ? 0.001f : size), 1, ((size <= 0) ? 0.001f : size));
		if (meshR == null)
		{
			// The first skinned renderer whose name contains body is the one UpdateCollider bakes.
			SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i].name.Contains("body"))
				{
					meshR = renderers[i];
					break;
				}
			}
			updateMesh = new Mesh();
			UpdateCollider();
		}
		if (dogSound == null)
		{
			dogSound = transform.GetComponent<DogSound>();
		}
	}

	/// <summary>
	/// Layers other than body and head get no action dictionary, so GetActionsTree leaves their
	/// allActions and rootAction null. Interruptions exist only on the body layer.
	/// </summary>
	public void GetActions()
	{
		int layerCount = locomotion.layerCount;
		dogActions = new IDictionary[layerCount];
		dogCurActions = new IDictionary[layerCount];
		blockedActions = new IList<IAnimAction>[layerCount];
		actionsToChoose = new IList<IAnimAction>[layerCount];
		allActions = new IList<AnimAction>[layerCount];
		allInterruptions = new IList<Interruption>[layerCount];
		rootAction = new IAnimAction[layerCount];
		curAction = new IList<GlobalAction>[layerCount];
		for (int i = 0; i < curAction.Length; i++)
		{
			curAction[i] = new List<GlobalAction>();
		}
		curAnimAction = new AnimAction[layerCount];
		isFirstAction = new bool[layerCount];
		for (int i = 0; i < isFirstAction.Length; i++)
		{
			isFirstAction[i] = true;
		}
		startInAction = new bool[layerCount];
		startAction = new GlobalAction[layerCount];
		startActionParams = new ActionParameters[layerCount];
		dogActions[locomotion.body_layer] = (IDictionary)dogData.actionsList["body"];
		dogActions       [locomotion.head_layer] = (IDictionary)dogData.actionsList["head"];
		dogCurActions[locomotion.body_layer] = (IDictionary)dogData.curActionsList["body"];
		dogCurActions[locomotion.head_layer] = (IDictionary)dogData.curActionsList["head"];
		GetActionsTree(locomotion.body_layer);
		GetActionsTree(locomotion.head_layer);
		GetInterruptions();
	}

	public void GetInterruptions()
	{
		allInterruptions       [locomotion.body_layer] = new List<Interruption>();
		allInterruptions       [locomotion.body_layer].Add(new BreedInterruption(this, gameScene, "Breed", locomotion.body_layer));
		allInterruptions       [locomotion.body_layer].Add(new FingerInterruption(this, gameScene, "Finger", locomotion.body_layer));
		allInterruptions[locomotion.body_layer].Add(new TapInterruption(this, gameScene, "Tap", locomotion.body_layer));
	}

	public void GetActionsTree(int layerIndex)
	{
		if (dogActions[layerIndex] == null)
		{
			return;
		}
		allActions[layerIndex] = new List<AnimAction>();
		IList<IAnimAction> dogActionList = new List<IAnimAction>();
		// Each top-level JSON entry becomes a child of a category named Root for the layer.
		IDictionaryEnumerator ienum = dogActions[layerIndex].GetEnumerator();
		while (ienum.MoveNext())
		{
			IAnimAction dogAction = CreateAction(ienum.Key.ToString(), layerIndex, (IDictionary)ienum.Value, dogCurActions[layerIndex]);
			dogActionList.Add(dogAction);
		}
		rootAction[layerIndex] = new ActionCategory("Root", dogActionList);
	}

	/// <summary>
	/// An entry with child_action becomes a category built recursively. Any other entry is a leaf
	/// whose class is looked up by name plus Action, so Move would use MoveAction. That class must
	/// have a constructor taking these six arguments and derive from AnimAction; if no class is
	/// found, DefaultAction is used. Only leaves go into allActions.
	/// </summary>
	public IAnimAction CreateAction(string name, int layerIndex, IDictionary dogJson, IDictionary dogCurJson)
	{
		IAnimAction resultAction;
		if (dogJson.Contains("child_action"))
		{
			IList<IAnimAction> dogActionList = new List<IAnimAction>();
			IDictionary childActions = (IDictionary)dogJson["child_action"];
			IDictionaryEnumerator ienum = childActions.GetEnumerator();
			while (ienum.MoveNext())
			{
				dogActionList.Add(CreateAction(ienum.Key.ToString(), layerIndex, (IDictionary)ienum.Value, dogCurJson));
			}
			resultAction = new ActionCategory(name, dogActionList);
		}
		else
		{
			Type type = Type.GetType(name + "Action");
			if (type == null)
			{
				resultAction = new DefaultAction(this, gameScene, name, layerIndex, dogJson, dogCurJson);
			}
			else
			{
				resultAction = (IAnimAction)Activator.CreateInstance(type, new object[]{this, gameScene, name, layerIndex, dogJson, dogCurJson});
			}
			allActions[layerIndex].Add((AnimAction)resultAction);
		}
		return resultAction;
	}

	public void ChangeAge()
	{
		if (agent != null)
			agent.areaMask = Util.adultAreaMask;
	}

	public void UpdateCollider()
	{
		// The baked bounds are divided by the x scale to bring them into the collider's local
		// units, which treats the scale as uniform.
		meshR.BakeMesh(updateMesh);
		agentcollider.size = updateMesh.bounds.size / transform.localScale.x;
		agentcollider.center = updateMesh.bounds.center / transform.localScale.x;
	}

	/// <summary>
	/// Swaps the moving agent for a carving obstacle, unless carving is banned or a
	/// BreedInterruption is still running on the body layer.
	/// </summary>
	public void SetStaticObject()
	{
		if (AllowCarving() && !ban)
		{
			agent.enabled = false;
			agentObstacle.enabled = true;
		}
	}

	public bool AllowCarving()
	{
		BreedInterruption br = GetCurActionByType<BreedInterruption>() as BreedInterruption;
		if (br != null && !br.actionEnded)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Turns the obstacle off at once but does not turn the agent back on.
	/// </summary>
	public void BanCarving()
	{
		agentObstacle.enabled = false;
		ban = true;
	}

	public void UnBanCarving()
	{
		ban = false;
	}

	void Update ()
	{
		// StartAI sets frameCount to 2: the first Update makes it 1 and the second calls
		// StartAnim.
		if (frameCount > 0)
		{
			frameCount--;
			if (waitForStart && frameCount == 0)
			{
				waitForStart = false;
				StartAnim ();
			}
		}
		// Double-tap detection after a release on the dog. A second MouseUp within MAX_TOUCH_TIME
		// makes touchCount 2, which opens the close-up view and moves tap play to this dog. Once
		// the window passes, the count resets.
		if (isTouch && !touchIsOnDog)
		{
			if (touchDuration < MAX_TOUCH_TIME)
			{
				touchDuration += Time.deltaTime;
				if (!InputController.instance.isTutorialMode && touchCount == 2)
				{
					touchDuration = 0;
					touchCount = 0;
					isTouch = false;
					if (GameModeManager.instance.IsCloseUpView())
					{
					}
					else
					{
						GameModeManager.instance.StartCloseUpView(transform);
					}
					if (playingDog != this)
					{
						if (playingDog != null)
						{
							TapInterruption playingTapIntr = playingDog.GetCurActionByType<TapInterruption>() as TapInterruption;
							if (playingTapIntr != null)
							{
								playingTapIntr.NoInteraction();
							}
						}
						playingDog = this;
						if (Interrupt(GetInterruptionByType<TapInterruption>()))
						{
							AnalyticsManager.instance.LogEventCloseUpPlayMode(int.Parse(dogData.birdId));
						}
					}
				}
			}
			else
			{
				touchDuration = 0;
				touchCount = 0;
				isTouch = false;
			}
		}
		// Only the outermost action of each layer is updated here.
		for (int i = 0; i < curAction.Length; i++)
		{
			GlobalAction curAction = GetCurGlobalAction(i);
			if (curAction != null)
			{
				GetCurGlobalAction(i).Update();
			}
		}
		locomotion.Update();
		if (GameModeManager.instance.IsCloseUpView())
		{
			bubbleScript.HideBubble();
			bubbleScript.Remove3DParticles();
		}
		else if (!gameScene.carouselDialog.IsOpen && !manager.GameModeManager.instance.IsCameraUpMode())
		{
			SetStates();
		}
		// The Update in which Move sets a destination skips walk handling; waitForDestination is
		// cleared at the end of each Update.
		if (moving && !waitForDestination)
		{
			CalculateWalkParameters();
		}
		waitForDestination = false;
	}

	/// <summary>
	/// Bubble priority in the meadow: no mood shows sad, then enough coins shows the coin bubble.
	/// In every view, hunger below its minimum comes next, then happiness below its minimum, and
	/// otherwise the bubble is hidden. Dogs marked onlyDogObject are left untouched.
	/// </summary>
	public void SetStates()
	{
		if (!dogData.onlyDogObject)
		{
			if (util.Global.currentViewMode == Global.ViewMode.MEADOW)
			{
				if (!dogData.hasMood)
				{
					if (dogAnimator != null && dogAnimator.GetBoneTransform(HumanBodyBones.Head) != null)
					{
						bubbleScript.ShowSadBubble(dogAnimator.GetBoneTransform(HumanBodyBones.Head).transform.position, this);
					}
					return;
				}
				else if (100f * gameObject.GetComponent<CurrencyCollector>().walletBudget / gameObject.GetComponent<CurrencyCollector>().maxClaimCoin >= COIN_TO_CLAIM_COUNT_PROCENT)
				{
					if (dogAnimator != null && dogAnimator.GetBoneTransform(HumanBodyBones.Head) != null)
					{
						bubbleScript.ShowCoinBubble(dogAnimator.GetBoneTransform(HumanBodyBones.Head).transform.position, this);
					}
					return;
				}
			}
			if (dogData.hunger < Util.getDogMinHungerPercent(dogData))
			{
				if (dogAnimator != null && dogAnimator.GetBoneTransform(HumanBodyBones.Head) != null)
				{
					bubbleScript.ShowHungerBubble(dogAnimator.GetBoneTransform(HumanBodyBones.Head).transform.position);
				}
				return;
			}
			else if (dogData.happy < Util.getDogMinHappinesPercent(dogData))
			{
				if (dogAnimator != null && dogAnimator.GetBoneTransform(HumanBodyBones.Head) != null)
				{
					bubbleScript.ShowSadBubble(dogAnimator.GetBoneTransform(HumanBodyBones.Head).transform.position, this);
				}
			}
			else
			{
				bubbleScript.HideBubble();
			}
		}
	}

	void OnAnimatorMove()
	{
		// With the agent enabled, the root motion delta becomes the agent's velocity, e.g. 0.02
		// over 0.02 s gives 1 unit per second. Otherwise the delta is added to the position
		// directly. The rotation always comes from locomotion.
		if (agent.enabled)
		{
			agent.velocity = Time.deltaTime != 0 ? locomotion.deltaPosition / Time.deltaTime : Vector3.zero;
		}
		else
		{
			transform.position += locomotion.deltaPosition;
		}
		transform.rotation = locomotion.rootRotation;
	}

	public void InitProjector()
	{
	}

	public Quaternion GetRandomRotation()
	{
		// Random yaw only. The integer overload of Random.Range gives whole degrees from 0 to 359.
		return new Quaternion
		{
			eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0)
		};
	}

	public void StartActions()
	{
		StartNewAction(locomotion.body_layer);
	}

	/// <summary>
	/// Completes each layer's outermost action and empties the layer, including curAnimAction.
	/// </summary>
	public void EndActions()
	{
		for (int i = 0; i < curAction.Length; i++)
		{
			GlobalAction cur = GetCurGlobalAction(i);
			if (cur != null)
			{
				cur.ActionComplete(true, true);
			}
			ResetLayerActions(i);
		}
	}

	public void DisableActions()
	{
		for (int i = 0; i < curAction.Length; i++)
		{
			GlobalAction cur = GetCurGlobalAction(i);
			if (cur != null)
			{
				cur.OnDisable();
			}
		}
	}

	/// <summary>
	/// Refreshes values, then starts a fresh pick. If an action was current, it is blocked and the
	/// pick starts from its parent, so the same leaf cannot be chosen again right away.
	/// </summary>
	public void StartNewAction(int layerIndex)
	{
		if (layerIndex < 0 || layerIndex > locomotion.layerCount - 1)
		{
			return;
		}
		DebugLogColor("=============== NewAction Start =============== : " + layerIndex, "blue");
		UpdateCategoriesAndBackValues(layerIndex);
		ResetAll(layerIndex);
		if (curAnimAction[layerIndex] == null)
		{
			CalculateNewAction(layerIndex, rootAction[layerIndex] as ActionCategory);
		}
		else
		{
			blockedActions[layerIndex].Add(curAnimAction[layerIndex]);
			CalculateNewAction(layerIndex, curAnimAction[layerIndex].parentAction);
		}
		DebugLogColor("+++++++++++++++  NewAction End  +++++++++++++++", "blue");
	}

	public void ResetAll(int layerIndex)
	{
		if (blockedActions[layerIndex] == null)
		{
			blockedActions[layerIndex] = new List<IAnimAction>();
			actionsToChoose[layerIndex] = new List<IAnimAction>();
		}
		blockedActions[layerIndex].Clear();
	}

	/// <summary>
	/// Weighted pick. Children that are not blocked and can run share the range 1 to their summed
	/// value, and a non-root category that is not blocked adds its back weight on top. Example:
	/// leaf A 3, category B 2, back 5 gives a roll of 1–10: 1–3 plays A, 4–5 blocks B and recurses
	/// into it, 6–10 blocks this category and recurses into its parent. Values are cast to int, so
	/// 2.9 weighs 2.
	/// </summary>
	public void CalculateNewAction(int layerIndex, ActionCategory action)
	{
		DebugLogColor("-----------------------------------------------", "blue");
		actionsToChoose[layerIndex].Clear();
		int priorityMaxRange = 0;
		for (int i = 0; i < action.childActions.Count; i++)
		{
			if (!blockedActions[layerIndex].Contains(action.childActions[i]))
			{
				if ((action.childActions[i] is AnimAction) && !((action.childActions[i] as AnimAction).CanDo()))
				{
					continue;
				}
				priorityMaxRange += (int)action.childActions[i].value;
				actionsToChoose[layerIndex].Add(action.childActions[i]);
				DebugLogColor("actionsToChoose Add : " + action.childActions[i].actionName + ", priority : " + action.childActions[i].value + ", range : (" + (priorityMaxRange - action.childActions[i].value + 1) + ", " + priorityMaxRange + ")", "green");
			}
		}
		int backVal = 0;
		if (!blockedActions[layerIndex].Contains(action) && action.parentAction != null)
		{
			backVal = (int)action.valueBack;
			DebugLogColor("actionsToChoose Add : back action, priority : " + backVal + ", range : (" + (priorityMaxRange + 1) + ", " + (priorityMaxRange + backVal) + ")", "green");
		}
		// When nothing is choosable at the root, both ranges are 0, the roll of 1 exceeds the
		// range, and nothing starts.
		int randomNumber = UnityEngine.Random.Range(1, priorityMaxRange + backVal + 1);
		DebugLogColor("----------------> randomNumber : " + randomNumber, "white");
		if (randomNumber > priorityMaxRange)
		{
			if (action.parentAction == null)
			{
				return;
			}
			blockedActions[layerIndex].Add(action);
			DebugLogColor("----------------> chosen action : back from " + action.actionName, "white");
			DebugLogColor("blockedActions Add : " + action.actionName, "red");
			CalculateNewAction(layerIndex, action.parentAction);
		}
		else
		{
			int prevRange = 0;
			for (int i = 0; i < actionsToChoose[layerIndex].Count; i++)
			{
				if (randomNumber <= (int)actionsToChoose[layerIndex][i].value + prevRange)
				{
					if (actionsToChoose[layerIndex][i] is AnimAction)
					{
						DebugLogColor("----------------> chosen action : " + actionsToChoose[layerIndex][i].actionName, "white");
						PlayAction(actionsToChoose[layerIndex][i] as AnimAction);
					}
					else
					{
						blockedActions[layerIndex].Add(actionsToChoose[layerIndex][i]);
						DebugLogColor("----------------> chosen action : " + actionsToChoose[layerIndex][i].actionName, "white");
						DebugLogColor("blockedActions Add : " + actionsToChoose[layerIndex][i].actionName, "red");
						CalculateNewAction(layerIndex, actionsToChoose[layerIndex][i] as ActionCategory);
					}
					break;
				}
				prevRange += (int)actionsToChoose[layerIndex][i].value;
			}
		}
	}

	public bool Interrupt(Interruption interruption, ActionParameters paramsForInitingAction = null)
	{
		return Interrupt(interruption, locomotion.body_layer, paramsForInitingAction);
	}

	/// <summary>
	/// Starts the interruption at once on an empty layer. Otherwise it is played from the callback
	/// given to the outermost action's Interrupt. True means the interruption was started.
	/// </summary>
	public bool Interrupt(Interruption interruption, int layerIndex, ActionParameters paramsForInitingAction = null)
	{
		if (interruption == null)
		{
			return false;
		}
		if (CanInterrupt(interruption, layerIndex))
		{
			GlobalAction cur = GetCurGlobalAction(layerIndex);
			if (cur != null)
			{
				cur.Interrupt(() =>
									{
					PlayAction(interruption, paramsForInitingAction
					);
				}
				);
			}
			else
			{
				PlayAction(interruption, paramsForInitingAction);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every action in the chain must be absent from the interruption's canNotInterruptActions
	/// list, the outermost action must allow it, and the interruption's CanDo must pass. An empty
	/// layer returns true without asking CanDo.
	/// </summary>
	public bool CanInterrupt(Interruption interruption, int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		GlobalAction cur = GetCurGlobalAction(layerIndex);
		if (cur == null)
		{
			return true;
		}
		bool interruptionInList = true;
		GlobalAction current = cur;
		do
		{
			interruptionInList &= !interruption.canNotInterruptActions.Contains(current.actionName);
			current = current.subAction;
		}
		while (current != null);
		bool interruptionAllow = cur.CanInterrupt(interruption);
		bool interruptionCanDo = interruption.CanDo();
		return interruptionInList && interruptionAllow && interruptionCanDo;
	}

	/// <summary>
	/// The pose is used only if animation has not started yet, through StartAI; afterwards the
	/// action just plays.
	/// </summary>
	public void PlayActionInPose(GlobalAction actionToPlay, Vector3 pos, ActionParameters paramsForInitingAction = null)
	{
		if (!animStarted)
		{
			targetStartPosition = pos;
			hasStartPosition = true;
		}
		PlayAction(actionToPlay, paramsForInitingAction);
	}

	public void PlayActionWithRotation(GlobalAction actionToPlay, Quaternion rotation, ActionParameters paramsForInitingAction = null)
	{
		if (!animStarted)
		{
			targetStartRotation = rotation;
			hasStartRotation = true;
		}
		PlayAction(actionToPlay, paramsForInitingAction);
	}

	public void PlayActionInPoseWithRotation(GlobalAction actionToPlay, Vector3 pos, Quaternion rotation, ActionParameters paramsForInitingAction = null)
	{
		if (!animStarted)
		{
			targetStartPosition = pos;
			hasStartPosition = true;
			targetStartRotation = rotation;
			hasStartRotation = true;
		}
		PlayAction(actionToPlay, paramsForInitingAction);
	}

	/// <summary>
	/// Plays the layer's MoveAction directly, without interrupting the current chain, passing the
	/// target and the three callbacks as parameters.
	/// </summary>
	public void ForceWalk(Vector3 position, Action complete = null, Action cannotMove = null, Action targetReach = null)
	{
		ActionParameters movingParams = new ActionParameters().Append(ActionParametersKeys.targetPoint, position).Append(ActionParametersKeys.completeAction, complete).Append(ActionParametersKeys.failAction, cannotMove).Append(ActionParametersKeys.targetReachedAction, targetReach);
		this.PlayAction(GetActionByType<MoveAction>(), movingParams);
	}

	public void ForceWalk(Vector3 startPosition, Quaternion startRotation, Vector3 endPosition, Action complete = null, Action cannotMove = null, Action targetReach = null)
	{
		ActionParameters movingParams = new ActionParameters().Append(ActionParametersKeys.targetPoint, endPosition).Append(ActionParametersKeys.completeAction, complete).Append(ActionParametersKeys.failAction, cannotMove).Append(ActionParametersKeys.targetReachedAction, targetReach);
		this.PlayActionInPoseWithRotation(GetActionByType<MoveAction>(), startPosition, startRotation, movingParams);
	}

	/// <summary>
	/// Forces a MoveAction in place of the body layer's outermost action.
	/// </summary>
	public void WalkByUserTouch(Vector3 position)
	{
		ActionParameters movingParams = new ActionParameters().Append(ActionParametersKeys.targetPoint, position);
		ForceDoAction<MoveAction>(locomotion.body_layer, null, movingParams);
	}

	/// <summary>
	/// Before animation starts, each layer keeps one queued action, and a later call overwrites an
	/// earlier one; the result is false. After that, ended entries are trimmed from the end of the
	/// chain, the last live entry becomes the new action's parent, and the action is appended. For
	/// example, with [Idle, Look] where Look has ended, the chain becomes [Idle, new] with
	/// Idle.subAction set to new.
	/// </summary>
	public bool PlayAction(GlobalAction actionToPlay, ActionParameters paramsForInitingAction = null)
	{
		if (!animStarted)
		{
			startInAction[actionToPlay.layerIndex] = false;
			startAction[actionToPlay.layerIndex] = actionToPlay;
			startActionParams[actionToPlay.layerIndex] = paramsForInitingAction;
			return false;
		}
		if (actionToPlay.CanDo(paramsForInitingAction))
		{
			IList<GlobalAction> curActions = curAction[actionToPlay.layerIndex];
			for (int i = curActions.Count - 1; i >= 0; i--)
			{
				if (curActions[i] == null || curActions[i].actionEnded)
				{
					curActions.RemoveAt(i);
					continue;
				}
				curActions[i].subAction = actionToPlay;
				actionToPlay.globalAction = curActions[i];
				break;
			}
			curActions.Add(actionToPlay);
			curAction[actionToPlay.layerIndex] = curActions;
			actionToPlay.InitAction(paramsForInitingAction);
			return true;
		}
		return false;
	}

	public void ResetLayerActions(int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		curAction[layerIndex].Clear();
		curAnimAction[layerIndex] = null;
	}

	/// <summary>
	/// Index 0 is the outermost action of the chain; the result is null for an empty layer.
	/// </summary>
	public GlobalAction GetCurGlobalAction(int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		if (curAction[layerIndex].Count == 0)
		{
			return null;
		}
		return curAction[layerIndex][0];
	}

	/// <summary>
	/// Searches the running chain from the outermost entry and returns the first match.
	/// </summary>
	public GlobalAction GetCurActionByName(string name, int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < curAction[layerIndex].Count; i++)
		{
			if (curAction[layerIndex][i].actionName.Equals(name))
			{
				return curAction[layerIndex][i];
			}
		}
		return null;
	}

	public GlobalAction GetCurActionByType<T>(int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < curAction[layerIndex].Count; i++)
		{
			if (curAction[layerIndex][i] is T)
			{
				return curAction[layerIndex][i];
			}
		}
		return null;
	}

	/// <summary>
	/// Only leaf actions are in allActions, so categories are never found. A layer without an
	/// action tree has a null list and throws here.
	/// </summary>
	public AnimAction GetActionByName(string name, int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < allActions[layerIndex].Count; i++)
		{
			if (allActions[layerIndex][i].actionName.Equals(name))
			{
				return allActions[layerIndex][i];
			}
		}
		return null;
	}

	public AnimAction GetActionByType<T>(int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < allActions[layerIndex].Count; i++)
		{
			if (allActions[layerIndex][i] is T)
			{
				return allActions[layerIndex][i];
			}
		}
		return null;
	}

	public Interruption GetInterruptionByName(string name, int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < allInterruptions[layerIndex].Count; i++)
		{
			if (allInterruptions[layerIndex][i].actionName.Equals(name))
			{
				return allInterruptions[layerIndex][i];
			}
		}
		return null;
	}

	public Interruption GetInterruptionByType<T>(int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		for (int i = 0; i < allInterruptions[layerIndex].Count; i++)
		{
			if (allInterruptions[layerIndex][i] is T)
			{
				return allInterruptions[layerIndex][i];
			}
		}
		return null;
	}

	public List<string> GetTransitionsFromCurAnimAction(AnimAction toAction, int layerIndex = -1)
	{
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		return GetTransitionsBetweenActions(curAnimAction[layerIndex], toAction, layerIndex);
	}

	/// <summary>
	/// Builds the list of category names to pass from fromAction's parent up to the lowest shared
	/// ancestor and down to toAction's parent. Example: Sit under Rest and Run under Play, both
	/// under Root, give [Rest, Root, Play]. With a null fromAction the path starts at Root, giving
	/// [Root, Play]. Names are compared as strings.
	/// </summary>
	public List<string> GetTransitionsBetweenActions(AnimAction fromAction, AnimAction toAction, int layerIndex = -1)
	{
		if (toAction == null)
		{
			return null;
		}
		if (layerIndex == -1)
		{
			layerIndex = locomotion.body_layer;
		}
		List<string> list1 = new List<string>();
		List<string> list2 = new List<string>();
		IAnimAction action = toAction;
		IAnimAction curAction = fromAction;
		if (curAction == null)
		{
			curAction = rootAction[layerIndex];
			list1.Add(curAction.actionName);
		}
		while (curAction.parentAction != null)
		{
			list1.Add(curAction.parentAction.actionName);
			curAction = curAction.parentAction;
		}
		while (action.parentAction != null)
		{
			list2.Add(action.parentAction.actionName);
			action = action.parentAction;
		}
		int count = list1.Count < list2.Count ? list1.Count : list2.Count;
		while (count-- > 0)
		{
			int index1 = list1.Count - 1;
			int index2 = list2.Count - 1;
			if (list1[index1].Equals(list2[index2]))
			{
				// When the entries below the shared top differ, this is the lowest shared
				// ancestor. It is kept once, in list1, and dropped from list2.
				if (index1 == 0 || index2 == 0 || !list1[index1 - 1].Equals(list2[index2 - 1]))
				{
					list2.RemoveAt(index2);
					break;
				}
				else
				{
					list1.RemoveAt(index1);
					list2.RemoveAt(index2);
				}
			}
			else
			{
				break;
			}
		}
		// list2 was collected bottom-up, so it is appended in reverse to read downward toward
		// toAction.
		for (int i = list2.Count - 1; i >= 0; i--)
		{
			list1.Add(list2[i]);
		}
		return list1;
	}

	public void UpdatePrioritiesTimerComplete()
	{
		// Hunger and happiness wear off a little every second, until a meal or a stroke.
		dogData.hunger = Math.Max(0f, dogData.hunger - needLossPerSecond);
		dogData.happy = Math.Max(0f, dogData.happy - needLossPerSecond);
		// Every leaf of each layer recomputes its value; layers without a tree are skipped in
		// UpdateValues.
		for (int i = 0; i < locomotion.layerCount; i++)
		{
			UpdateValues(i);
		}
		// Reschedules itself; CancelInvoke in OnDisable and OnDestroy stops the chain.
		Invoke(updatePriorityMethodName, 1f);
	}

	public void UpdateValues(int layerIndex)
	{
		if (allActions[layerIndex] == null || rootAction[layerIndex] == null)
		{
			return;
		}
		for (int i = 0; i < allActions[layerIndex].Count; i++)
		{
			allActions[layerIndex][i].UpdateValue();
		}
	}

	public void UpdateCategoriesAndBackValues(int layerIndex)
	{
		if (allActions[layerIndex] == null || rootAction[layerIndex] == null)
		{
			return;
		}
		// The root is refreshed first so that the categories and back weights below it are worked
		// out from current values.
		rootAction[layerIndex].UpdateValue();
		(rootAction[layerIndex] as ActionCategory).UpdateCategoriesBack(0);
	}

	/// <summary>
	/// Ignored when world touches are off or in breed mode. The close-up view is started when it is
	/// already active, which moves it to this dog, or when the dog has no mood. Drag tracking
	/// begins here.
	/// </summary>
	public void MouseDown()
	{
		if (!InputController.GetInstance().AllowWorldTouch(false) || GameModeManager.instance.IsBreedMode())
			return;

		if (gameScene.dogInfoNewDialog.IsOpen && gameScene.dogInfoNewDialog.birdController != this)
		{
			gameScene.dogInfoNewDialog.Hide();
		}
		SetPlaying();
		if (GameModeManager.instance.IsCloseUpView())
		{
			GameModeManager.instance.StartCloseUpView(transform);
		}
		else if (!dogData.hasMood)
		{
			GameModeManager.instance.StartCloseUpView(transform);
		}

		touchIsOnDog = true;
		dragDetected = false;
		longTouchDetected = false;
		dragDist = 0;
		dragTime = 0;
		prevMousePosition = Input.mousePosition;
	}

	/// <summary>
	/// If this dog already has a running TapInterruption, it gets its listeners back and becomes
	/// playingDog. Otherwise tap play starts only when the body has no current leaf or that leaf is
	/// an active action.
	/// </summary>
	public void SetPlaying()
	{
		if (playingDog != this)
		{
			TapInterruption playingTapIntr = GetCurActionByType<TapInterruption>() as TapInterruption;
			if (playingTapIntr != null)
			{
				playingTapIntr.SetListeners();
				playingDog = this;
			}
			else
			{
				var bodyAction = curAnimAction[locomotion.body_layer];
				if (bodyAction == null || bodyAction.isActiveAction)
				{
					// Only one dog plays at a time, as with a double tap: the previous dog's play ends
					// first, or its end would later take this dog's gesture listeners away.
					if (playingDog != null)
					{
						(playingDog.GetCurActionByType<TapInterruption>() as TapInterruption)?.NoInteraction();
					}
					Interrupt(GetInterruptionByType<TapInterruption>());
				}
			}
		}
	}

	/// <summary>
	/// Any earlier level-up effect is removed first, so a dog shows at most one, and the new one is
	/// parented to the dog.
	/// </summary>
	public void CreateLevelUpParticles()
	{
		ParticlesManager.GetInstance().RemoveParticles(levelUpParticles, true);
		levelUpParticles = ParticlesManager
				.GetInstance()
				.Create("CFX3_Hit_Ice_B_Air", massCenter.transform.position);

		levelUpParticles.transform.localScale = Vector3.one * 80;
		levelUpParticles.transform.forward = transform.forward;
		levelUpParticles.transform.parent = transform;
		levelUpParticles.transform.localScale = Vector3.one * 0.7f;
	}

	public void Outline()
	{
		if (util.Global.currentViewMode == Global.ViewMode.MEADOW)
		{
			Util.OutlineDog(this.gameObject);
			if (bubbleScript.isShown)
				bubbleScript.InitCoinButton(this);
		}
	}

	void ResetDogsColors()
	{
	}

	/// <summary>
	/// A drag of more than 20 pixels means a stroke; otherwise, holding past 0.5 s is a long touch
	/// and stops tracking. The drag test comes first, so it wins in a frame that passes both.
	/// </summary>
	public void MouseDrag()
	{
		if (!InputController.GetInstance().AllowWorldTouch(false))
			return;
		if (touchIsOnDog)
		{
			dragTime += Time.deltaTime;
			dragDist += Mathf.Abs(Vector2.Distance(Input.mousePosition, prevMousePosition));
			prevMousePosition = Input.mousePosition;
			if (dragDist > 20.0f)
			{
				dragDetected = true;
				touchDuration = 0;
				touchCount = 0;
				isTouch = false;
			}
			else if (dragTime > 0.5f)
			{
				longTouchDetected = true;
				touchDuration = 0;
				touchCount = 0;
				isTouch = false;
				touchIsOnDog = false;
			}
		}
	}

	public virtual void OnMouseExit()
	{
		touchIsOnDog = false;
	}

	/// <summary>
	/// A release on the dog, with the menu closed and no drag, counts a tap unless it was a long
	/// touch, and shows the info dialog. A stroke refills happiness to the maximum only if it is
	/// below 90% of it: with a maximum of 100, 85 becomes 100 while 95 is left as is.
	/// </summary>
	public void MouseUp()
	{
		if (!gameScene.menuDialogScript.IsOpen && !dragDetected && touchIsOnDog)
		{
			if (!longTouchDetected)
			{
				isTouch = true;
				touchCount++;
			}
			gameScene.dogInfoNewDialog.Show(this);
			Outline();
		}
		if (dragDetected)
		{
			GoalManager.getInstance().HandleGoal(14, 0);
			if (dogData.happy < dogData.maxValueHappy * 0.9f)
			{
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_LOVE, gameObject, true);
				dogData.happy = dogData.maxValueHappy;
				manager.EventManager.TriggerEvent(manager.TutorialManager.DOG_HAPPY_EVENT);
				if (gameScene != null && gameScene.birdDialogScript != null)
				{
					gameScene.birdDialogScript.setHappyness(dogData.happy / dogData.maxValueHappy);
				}
				float currentHappyPercent = Util.getDogMinHappinesPercent(dogData);
				// The need timer resumes only when both happiness and hunger are above their
				// minimums.
				if (dogData.happy > currentHappyPercent)
				{
					float currentHungerPercent = Util.getDogMinHungerPercent(dogData);
					if (dogData.hunger > currentHungerPercent)
					{
						dogData.isPausedTimer = false;
					}
				}
			}
		}
		ParticlesManager.GetInstance().RemoveParticles(happyParticles, false);
		touchIsOnDog = false;
		dragDetected = false;
		longTouchDetected = false;
	}

	void OnAnimatorIK(int layerIndex)
	{
		// Until InitDog creates locomotion, IK calls only fetch the components.
		if (locomotion != null)
			locomotion.OnAnimatorIK(layerIndex);
		else
			GetDogComponents();
	}

	/// <summary>
	/// Head and Tail map to their layers; any other name counts as the body layer. A clip ending
	/// during a transition goes to locomotion; otherwise it goes to the layer's outermost action,
	/// which must exist.
	/// </summary>
	public void AnimationCompleteEvent(string layerName)
	{
		int layerIndex;
		switch (layerName)
		{
		case "Head":
			layerIndex = locomotion.head_layer;
			break;
		case "Tail":
			layerIndex = locomotion.tail_layer;
			break;
		default:
			layerIndex = locomotion.body_layer;
			break;
		}
		if (locomotion.inTransition[layerIndex])
		{
			locomotion.ClipEndEvent(layerIndex);
		}
		else
		{
			GetCurGlobalAction(layerIndex).ClipEndEvent();
		}
	}

	/// <summary>
	/// Three cases: arrived or asked to stop, stalled, or walking. Each callback field is cleared
	/// before it is invoked, so the callback can set new move parameters without them being erased.
	/// Finish and stall callbacks wait until the animator speed has come down to 0.
	/// </summary>
	public void CalculateWalkParameters()
	{
		if (stopMoving || CheckWalkComplete())
		{
			stopMoving = true;
			if (delegate_targetPositionReached != null)
			{
				delegate_cur = delegate_targetPositionReached;
				delegate_targetPositionReached = null;
				delegate_cur();
			}
			locomotion.DoWalk(0, 0, true);
			if (locomotion.speed == 0)
			{
				count = 0;
				rotationCount = 0;
				moving = false;
				stopMoving = false;
				// The path is reset only on arrival or stop; a stalled walk keeps its path.
				agent.ResetPath();
				if (delegate_walkComplete != null)
				{
					delegate_cur = delegate_walkComplete;
					delegate_walkComplete = null;
					delegate_cur();
				}
			}
		}
		else if (!CheckCanMove())
		{
			locomotion.DoWalk(0, 0, true);
			if (locomotion.speed == 0)
			{
				count = 0;
				rotationCount = 0;
				moving = false;
				stopMoving = false;
				if (delegate_cannotMove != null)
				{
					delegate_cur = delegate_cannotMove;
					delegate_cannotMove = null;
					delegate_cur();
				}
			}
		}
		else
		{
			float factor = agent.desiredVelocity.magnitude;
			if (factor > agent.speed)
			{
				factor = agent.speed;
			}
			float speed = 0.5f;
			Vector3 lookDir = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
			// Steering angle in degrees, from −180 to 180, of the desired velocity relative to the
			// facing. A target straight to the right gives a lookDir of (1, 0, 0) and atan2(1, 0)
			// = 90°.
			float direction = Mathf.Atan2(lookDir.x, lookDir.z) * 180f / 3.1415927f;
			locomotion.DoWalk(speed, direction, false);
		}
	}

	public bool CheckWalkComplete()
	{
		return !agent.pathPending && agent.remainingDistance <= agent.stoppingDistance;
	}
		
	/// <summary>
	/// While walking, each frame in which the agent moves slower than 0.15 × scale while the
	/// animator is faster than animatorSpeedMin raises count, up to 6; any other walking frame
	/// lowers it and resets the turn count. Each new turn in place adds 1 to rotationCount.
	/// Movement fails at a count of 3 or at 4 turns.
	/// </summary>
	public bool CheckCanMove()
	{
		if (locomotion.isWalking)
		{
			inRotation = false;
			if (agent.velocity.magnitude < 0.15f * transform.localScale.x && locomotion.speed > animatorSpeedMin) // min walk speed
			{
				count = count > 5 ? 6 : (count + 1);
			}
			else
			{
				rotationCount = 0;
				count = count < 1 ? 0 : (count - 1);
			}
		}
		else if (locomotion.isInTurn && !locomotion.isBodyInTransition)
		{
			if (!inRotation)
			{
				rotationCount++;
				inRotation = true;
			}
		}
		else
		{
			inRotation = false;
		}
		return count < cannotMoveMaxCount && rotationCount < rotationMaxCount;
	}

	private int count;
	private bool inRotation;

	public bool IsMoving()
	{
		return moving;
	}

	/// <summary>
	/// Uses the targetPosition set by SetMoveParams or SetDefaultMoveParams; Move(false) only
	/// clears the flag.
	/// </summary>
	public void Move(bool move)
	{
		moving = move;
		if (moving)
		{
			agent.SetDestination(targetPosition);
			waitForDestination = true;
		}
	}

	private bool waitForDestination = false;

	/// <summary>
	/// While moving, only the completion callback is kept, and CalculateWalkParameters calls it
	/// once the dog has stopped; otherwise it is called at once.
	/// </summary>
	public void StopMoving(Action stopComplete)
	{
		if (IsMoving())
		{
			stopMoving = true;
			delegate_targetPositionReached = null;
			delegate_cannotMove = null;
			delegate_walkComplete = stopComplete;
		}
		else
		{
			stopComplete();
		}
	}

	public static readonly int rotationMaxCount = 4;
	public static readonly int cannotMoveMaxCount = 3;
	public static readonly float animatorSpeedMin = 0.05f;

	public Vector3 targetPosition;

	public Action delegate_targetPositionReached = null;
	public Action delegate_walkComplete = null;
	public Action delegate_cannotMove = null;
	public Action delegate_cur = null;

	public bool moving = false;

	public void SetDefaultMoveParams(Action walkComplete, Action cannotMove, Action targetPositionReached)
	{
		stopMoving = false;
		// A random point anywhere on the dog's area mask.
		targetPosition = Util.GetRandomPosition(agent.areaMask);
		delegate_targetPositionReached = targetPositionReached;
		delegate_walkComplete = walkComplete;
		delegate_cannotMove = cannotMove;
	}

	public void SetMoveParams(Vector3 targetPos, Action walkComplete, Action cannotMove, Action targetPositionReached)
	{
		stopMoving = false;
		targetPosition = targetPos;
		delegate_targetPositionReached = targetPositionReached;
		delegate_walkComplete = walkComplete;
		delegate_cannotMove = cannotMove;
	}

	public void ResetMoveParams()
	{
		delegate_targetPositionReached = null;
		delegate_walkComplete = null;
		delegate_cannotMove = null;
		stopMoving = false;
	}

	public bool stopMoving = false;
	private int rotationCount = 0;

	public void FocusStarted()
	{
		if(focusedDog != this)
		{
			focusedDog = this;
			gameScene.dogMoodProgress.Show(dogData.hasMood);
		}
	}
	/// <summary>
	/// Clears focusedDog even when another dog holds the focus.
	/// </summary>
	public void FocusEnded()
	{
		focusedDog = null;
		moodProgress = 0;
		gameScene.dogMoodProgress.Hide();
	}

	/// <summary>
	/// The speed division runs only on the first mood change, since hasMood is set just after: a
	/// speed of 0.7 becomes 1.0.
	/// </summary>
	public void MoodChanged()
	{
		if (!dogData.hasMood)
		{
			locomotion.anim.speed /= 0.7f;
		}
		dogData.hasMood = true;
		HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
		requestObject.onSuccess += (object jsonObject) =>
		{
			gameScene.RunOnMainThread(delegate
			{
			});
		};
		HttpClientManager.getInstance().PetMoodUpdate(dogData.userBirdId, requestObject);
		AnalyticsManager.instance.LogEventHappyDog();
	}

	private static Dictionary<string, int> ph = null;

	private static GlobalScene.Runnable pj;

	public void DebugLogColor(string text, string color, bool logID = true)
	{
	}
}
