/*
 * Walks the dog to a free interaction point of a jumpable item, jumps up, plays a random sleep
 * animation and jumps down. Subclasses choose the item by overriding GetItem; here it returns
 * null, so CanDo is false and GetInteractionItem ends the action. SubActionEnded chains the steps
 * walk, JumpUp, sleep, JumpDown, then completion. Carving is banned while sleeping and unbanned on
 * reset, which also frees the point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using manager;

public class JumpCustomAction : AnimAction{

    protected DecorInteractionPoint matchTarget;
    protected Animator animator;
    protected JumpableItem jumpableItem;

    protected string sleepActionName;

    public JumpCustomAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson) : base(dog, scene, name, layer, dogJson, dogCurJson) {
    }

    public override bool CanDo(ActionParameters actionParameters = null)
    {
        JumpableItem item = GetItem();
        // Needs both an item and a match target that is free for this dog.
        return item != null && item.GetFreeMatchTarget(dog) != null;
    }

    public override void InitAction(ActionParameters actionParameters)
    {
        base.InitAction(actionParameters);
        GetInteractionItem();
    }

    public override void SubActionEnded(GlobalAction subAction, bool actionDone = true)
    {
        // The four checks are separate ifs, so every ended sub-action is tested against each step
        // in turn.
        if (subAction is MoveAction) {
            // The point may have been taken during the walk; if so a new item and point are
            // searched for.
            if (!matchTarget.IsPointBusy(dog))
            {
                matchTarget.SetPointBusy(dog, false);
                dog.PlayAction(dog.GetActionByType<JumpUpAction>(), new ActionParameters().Append(ActionParametersKeys.interactionPoint, matchTarget));
            }
            else
            {
                GetInteractionItem();
            }
        }
        if (subAction is JumpUpAction) {
            JumpActionEnded();
        }
        // The sleep animation's name was stored by JumpActionEnded, so it is matched by name
        // rather than type.
        if (subAction.actionName == sleepActionName) {
            dog.PlayAction(dog.GetActionByType<JumpDownAction>(), new ActionParameters().Append(ActionParametersKeys.interactionPoint, matchTarget));
        }
        if (subAction is JumpDownAction) {
            ActionComplete(false, true);
        }
    }

    protected override void ActionCompleteReset()
    {
        base.ActionCompleteReset();
        if (matchTarget!=null) {
            matchTarget.SetPointFree(dog);
        }
        dog.UnBanCarving();
        jumpableItem = null;
        matchTarget = null;
    }

    protected override void ActionCompleteDefaultEnd()
    {
        dog.ForceWalk(util.Util.GetRandomPosition(dog.agent.areaMask));
    }

    public override void StartInterruption()
    {
        // If the dog is already up or sleeping it jumps down first and JumpDown then completes the
        // action; otherwise the action ends at once.
        if (subAction is JumpUpAction || subAction.actionName == sleepActionName)
        {
            dog.PlayAction(dog.GetActionByType<JumpDownAction>(), new ActionParameters().Append(ActionParametersKeys.interactionPoint, matchTarget));
        }
        else {
            ActionComplete(false);
        }
    }

    protected string GetRandomSleepAction() {
        // Range(1, 3) gives 1 or 2, so the result is Sleep or Sleep2.
        int rand = UnityEngine.Random.Range(1, 3);
        string url = "Sleep";
        if (rand != 1) {
            url += rand;
        }
        return url;
    }

    public override void InteractablePointIsBusy()
    {
        base.InteractablePointIsBusy();
        GetInteractionItem();
    }

    protected virtual void JumpActionEnded() {
        sleepActionName = GetRandomSleepAction();
        // Carving stays banned until ActionCompleteReset unbans it.
        dog.BanCarving();
        dog.PlayAction(dog.GetActionByName(sleepActionName));
    }

    protected virtual JumpableItem GetItem() {
        return null;
    }

    /// <summary>
    /// Reserves the point as candidate, takes its jump position for value 2 and walks there only if
    /// navmesh lies within 0.3 units, ending any running sub-action first. A missing item, a
    /// missing or busy point, or no navmesh ends the action as not done.
    /// </summary>
    protected void GetInteractionItem() {
        jumpableItem = GetItem();
        if (jumpableItem != null)
        {
            matchTarget = jumpableItem.GetFreeMatchTarget(dog);
            if (matchTarget != null && !matchTarget.IsPointBusy(dog))
            {
                matchTarget.SetCandidates(dog);
                NavMeshHit hit;
                Vector3 jumpPoint = matchTarget.GetJumpPosition(dog, 2);
                if (NavMesh.SamplePosition(jumpPoint, out hit, 0.3f, dog.agent.areaMask))
                {
                    if (subAction != null && !subAction.actionEnded)
                    {
                        subAction.ActionComplete(true, true);
                    }
                    dog.ForceWalk(jumpPoint);
                }
                else
                {
                    ActionComplete(false, false);
                }
            }
            else
            {
                ActionComplete(false, false);
            }
        }
        else {
            ActionComplete(false, false);
        }
    }
}
