/*
 * Sends the dog to a sit point, which is the target transform from the init parameters or else the
 * breed manager's nest. While the dog walks there, its navigation agent radius is shrunk and love
 * particles float above it. When the walk ends, or when CantMove runs (it is passed to ForceWalk
 * as a callback), the dog is placed on the navmesh near the point, plays the sit animation and
 * notifies the nest. StartBreed later restores the radius and flags breeding, and completion walks
 * the dog away from the nest.
 */
using manager;
using System.Collections.Generic;
using UnityEngine;
using util;

public class BreedInterruption : Interruption {
    /// <summary>
    /// Agent radius used while walking to the sit point; StartAction saves the real radius in
    /// oldRadius and StartBreed puts it back.
    /// </summary>
    public static readonly float newRadius = 0.01f;
    public static readonly string sitAnimName = "Sit";

    public Nest nest;
    public float oldRadius;

    /// <summary>
    /// When true, ActionCompleteDefaultEnd leaves isBreeding and breedRestTime alone;
    /// ActionComplete resets it only after the base completion has run.
    /// </summary>
    public bool cannotMove;

    public Transform sitPointTransform;

    public BaseParticleSystem loveParticles;

    public BreedInterruption(DogAI dog, GameScene scene, string name, int layer) : base(dog, scene, name, layer) {
    }

    public override void InitAction(ActionParameters paramsForIniting)
    {
        // The nest is looked up once and then reused on later inits.
        if (nest == null) {
            nest = QuestsBreedManager.GetInstance().nest;
        }

        // A targetTransform entry is used only if its value is a Transform; no parameters, no such
        // key, or a value of another type all fall back to the nest.
        if (paramsForIniting != null)
        {
            Dictionary<ActionParametersKeys, object> parameters = paramsForIniting.GetParameters();
            if (parameters.ContainsKey(ActionParametersKeys.targetTransform))
            {
                object target = parameters[ActionParametersKeys.targetTransform];
                if (target is Transform)
                {
                    sitPointTransform = (Transform)target;
                }
                else
                {
                    sitPointTransform = nest.transform;
                }
            }
            else
            {
                sitPointTransform = nest.transform;
            }
        }
        else {
            sitPointTransform = nest.transform;
        }

        // Runs last so the sit point is already chosen when the base init runs.
        base.InitAction(paramsForIniting);
    }

    public override void StartAction()
    {
        base.StartAction();

        Vector3 sitPointPosition = sitPointTransform.position;
        // The sit point is flattened to ground height before walking.
        sitPointPosition.y = 0;
        dog.ForceWalk(sitPointPosition, null, CantMove);

        CreateBreedParticles();

        // Saved before shrinking so StartBreed can restore the original radius.
        oldRadius = dog.agent.radius;
        dog.agent.radius = newRadius;
    }

    /// <summary>
    /// Parents the particles to the dog, facing backwards at scale 0.2, half the BoxCollider height
    /// above the origin (height 1 gives 0.5 up); the dog needs a BoxCollider.
    /// </summary>
    public void CreateBreedParticles() {
        loveParticles = ParticlesManager.GetInstance().Create("ParticleLove", dog.transform.position);
        loveParticles.transform.forward = -dog.transform.forward;
        loveParticles.transform.parent = dog.transform;
        loveParticles.transform.localScale = Vector3.one * 0.2f;
        loveParticles.transform.localPosition = Vector3.up * dog.GetComponent<BoxCollider>().size.y/2;
    }

    public override void SubActionEnded(GlobalAction subAction, bool actionDone = true)
    {
        if (subAction is MoveAction)
        {
            Vector3 sitPointPosition = sitPointTransform.position;
            sitPointPosition.y = 0;
            // If the walk stopped farther than dog.radius from the flattened point, the dog is
            // moved to the nearest navmesh position within 10 units.
            if (Vector3.Distance(dog.transform.position, sitPointPosition) > dog.radius) {
                NavMeshHit hit;
                NavMesh.SamplePosition(sitPointPosition, out hit, 10.0f, dog.agent.areaMask);
                dog.transform.position = hit.position;
            }
            InNest();
        }
    }

    /// <summary>
    /// Places the dog on the navmesh near the sit point without checking the distance, then seats
    /// it.
    /// </summary>
    public void CantMove() {
        Vector3 sitPointPosition = sitPointTransform.position;
        sitPointPosition.y = 0;

        NavMeshHit hit;
        NavMesh.SamplePosition(sitPointPosition, out hit, 10.0f, dog.agent.areaMask);
        dog.transform.position = hit.position;

        InNest();
    }

    public void InNest() {
        dog.PlayAction(dog.GetActionByName( sitAnimName ));

        nest.InNest();

        // The particles are removed once the dog sits, and the reference is cleared.
        ParticlesManager.GetInstance().RemoveParticles(loveParticles, true);
        loveParticles = null;
    }

    public void StartBreed() {
        // Clears the running animation slot for this layer before breeding starts.
        dog.curAnimAction[layerIndex] = null;
        dog.dogData.isBreeding = true;
        dog.agent.radius = oldRadius;
    }

    /// <summary>
    /// Ends a running sub-action that asks to end on disable, but returns false so this
    /// interruption stays active.
    /// </summary>
    public override bool EndActionOnDisable()
    {
        if (subAction != null && subAction.EndActionOnDisable()) {
            subAction.ActionComplete(true, true);
        }
        return false;
    }

    public override bool CanDo(ActionParameters actionParameters = null)
    {
        return true;
    }

    public override void ActionComplete(bool stopAction = false, bool actionDone = true)
    {
        base.ActionComplete(stopAction, actionDone);
        cannotMove = false;
    }

    protected override void ActionCompleteDefaultEnd()
    {
        if (!cannotMove) {
            dog.dogData.isBreeding = false;
            dog.dogData.breedRestTime = dog.dogData.breedRestPeriod;
        }
        // Calls ForceWalk with the nest position, a random rotation and a random navmesh position,
        // then reactivates the dog's GameObject.
        dog.ForceWalk(QuestsBreedManager.GetInstance().nest.transform.position, dog.GetRandomRotation(),util.Util.GetRandomPosition(dog.agent.areaMask));
        dog.gameObject.SetActive(true);
    }

}
