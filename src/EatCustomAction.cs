/*
 * Picks a feeder holding at least the dog's eatValue, reserves a free eat point on it and walks
 * the dog there. On arrival the dog either turns to the feeder and plays the Eat animation or, if
 * the feeder is short, becomes blocked from eating for a few seconds. While Eat plays, Update
 * moves food from the feeder into the dog's hunger each frame until hunger is full or the feeder
 * gives less than asked. Reset releases the eat point and may unpause the dog's timer.
 */
using manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;
using item;

public class EatCustomAction : AnimAction {
    public static readonly string eatActionName = "Eat";
    /// <summary>
    /// Seconds isBlocked stays true after CanNotEat.
    /// </summary>
    public static readonly float eatResetTime = 5f;
    /// <summary>
    /// Per-frame gain is maxValue * deltaTime / eatTime, so hunger goes from empty to full in
    /// eatTime seconds.
    /// </summary>
    public static readonly float eatTime = 4f;// Takes X seconds to eat
    
    public FeederItem feeder;
    public FeederItem.EatPoint eatPoint;

    public bool isBlocked;
    public Timer eatResetTimer;

    public EatCustomAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson) : base(dog, scene, name, layer, dogJson, dogCurJson) {
    }

    /// <summary>
    /// A missing feeder or a missing free point both end the action as not done.
    /// </summary>
    public override void StartAction()
    {
        base.StartAction();

        feeder = GetFeederItem();

        if (feeder == null) {
            ActionComplete(false);
            return;
        }

        eatPoint = GetFreePoint(feeder);

        if (eatPoint == null)
        {
            ActionComplete(false);
            return;
        }

        GoToPoint(eatPoint);
    }

    /// <summary>
    /// Any unfinished sub-action is ended first, so the new walk replaces it; the point records the
    /// dog as candidate before the eat position is computed from the dog's radius.
    /// </summary>
    public void GoToPoint(FeederItem.EatPoint point) {
        if (subAction != null && !subAction.actionEnded)
        {
            subAction.ActionComplete(true, true);
        }
        point.SetCandidate(dog);
        Vector3 eatPosition = point.CalculateDogEatPoint(dog.radius);

        dog.ForceWalk(new Vector3(eatPosition.x, 0, eatPosition.z), null, null);
    }

    /// <summary>
    /// Tries a new point on the current feeder first, then picks another random feeder and tries a
    /// point on it.
    /// </summary>
    public void ChooseAnotherPoint() {
        eatPoint = GetFreePoint(feeder);
        if (eatPoint == null)
        {
            feeder = GetFeederItem();
            if (feeder == null)
            {
                ActionComplete(false);
                return;
            }

            eatPoint = GetFreePoint(feeder);
        }
        GoToPoint(eatPoint);
    }

    public FeederItem.EatPoint GetFreePoint(FeederItem fItem) {
        return fItem.GetFreePoint(dog.transform.position, dog.agent.areaMask, dog.radius, dog.dogData.eatValue);
    }

    /// <summary>
    /// After a walk the point is marked reached; if the feeder still holds eatValue the dog turns
    /// to it, otherwise eating is blocked. After the turn, a pending interrupt ends the action,
    /// otherwise Eat plays. Any other ended sub-action, including Eat itself, completes the action.
    /// </summary>
    public override void SubActionEnded(GlobalAction subAction, bool actionDone = true)
    {
        if (subAction is MoveAction)
        {
            eatPoint.PositionReached(dog);
            if (feeder.itemData.currentFullness >= dog.dogData.eatValue)
            {
                dog.PlayAction(dog.GetActionByType<TurnStandAction>(), new ActionParameters().Append(ActionParametersKeys.targetPoint, feeder.transform.position));
            }
            else
            {
                CanNotEat();
            }
        }
        else if (subAction is TurnAction) {
            if (onInterrupt != null)
            {
                ActionComplete(false);
                return;
            }
            dog.PlayAction(dog.GetActionByName ( eatActionName ));
        }
        else {
            ActionComplete(false);
        }
    }

    public override void Update()
    {
        base.Update();

        AnimAction curAct = subAction as AnimAction;

        // Food is transferred only while the Eat animation is the current sub-action, not ended
        // and not blending.
        if (actionStarted && curAct != null && curAct == dog.GetActionByName( eatActionName ) && !curAct.actionEnded && !curAct.inTransition)
        {
            // Example: maxValue 100, deltaTime 0.02 and eatTime 4 give 0.5 per frame.
            float deltaValue = dog.dogData.maxValue * Time.deltaTime / eatTime;

            // Clamps the gain to the missing hunger: hunger 99.8 of 100 with delta 0.5 gives 0.2.
            if ((dog.dogData.maxValue - dog.dogData.hunger) < deltaValue) {
                deltaValue = (dog.dogData.maxValue - dog.dogData.hunger);
            }

            // TryingToEat returns the amount actually taken; equal to the request means the feeder
            // had enough.
            float eatValue = feeder.TryingToEat(deltaValue);

            if (eatValue == deltaValue) {
                dog.dogData.hunger += deltaValue;

                // Reaching maxValue clamps hunger, ends the Eat animation and fires the tutorial
                // eating event.
                if (dog.dogData.hunger >= dog.dogData.maxValue)
                {
                    dog.dogData.hunger = dog.dogData.maxValue;
                    subAction.ActionComplete(false, true);
                    EventManager.TriggerEvent (TutorialManager.DOG_EATING_EVENT);
                }

                GameScene.instance.birdDialogScript.setHunger(dog.dogData.hunger / dog.dogData.maxValue);
            }
            else {
                // The feeder gave less than asked, so the smaller amount is added and eating
                // stops.
                dog.dogData.hunger += eatValue;
                subAction.ActionComplete(false, true);
                EventManager.TriggerEvent (TutorialManager.DOG_EATING_EVENT);
            }
        }
    }

    public override bool CanDo(ActionParameters actionParameterss = null)
    {
        // Never chosen as the first action on its layer.
        if (dog.isFirstAction[layerIndex]) {
            return false;
        }

        bool result = !isBlocked && GetFeederItem() != null;

        return result;
    }

    /// <summary>
    /// The timer is added to the scene's updateables and clears isBlocked when it completes; the
    /// action ends as not done right away.
    /// </summary>
    protected void CanNotEat() {
        isBlocked = true;
        eatResetTimer = new Timer(eatResetTime, false);
        eatResetTimer.completeTimerHandler += delegate { 
            isBlocked = false;
        };
        dog.gameScene.AddUpdateable(eatResetTimer);
        ActionComplete(false);
    }

    public FeederItem GetFeederItem() {
        return dog.gameScene.GetRandomFeeder(dog.dogData.eatValue, dog.transform.position, dog.agent.areaMask, dog.radius);
    }

    /// <summary>
    /// Priority is pinned to 1 while running; otherwise it grows by stepPositive times the missing
    /// hunger fraction, e.g. hunger 25 of 100 adds 0.75 * stepPositive.
    /// </summary>
    public override void UpdateValue()
    {
        if (actionStarted)
            value = 1;
        else
            value += stepPositive * (dog.dogData.maxValue - dog.dogData.hunger) / dog.dogData.maxValue;
    }

    protected override void ActionCompleteReset()
    {
        base.ActionCompleteReset();
        // Only when a point was reserved: if hunger and happiness are both above the Util minimum
        // percents, isPausedTimer is cleared, and the point is released.
        if (feeder != null && eatPoint!=null)
        {
            float hungerForScripted = Util.getDogMinHungerPercent(dog.dogData);

            if (dog.dogData.hunger > hungerForScripted) {

                float happyForScripted = Util.getDogMinHappinesPercent(dog.dogData);
                if (dog.dogData.happy > happyForScripted) {
                    dog.dogData.isPausedTimer = false;
                }
            }

            eatPoint.ReleasePoint(dog);
        }
        eatPoint = null;
        feeder = null;
    }

    protected override void ActionCompleteDefaultEnd()
    {
        // Completes by walking to a random navmesh position.
        dog.ForceWalk(Util.GetRandomPosition(dog.agent.areaMask));
    }
}
