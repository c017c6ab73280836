/*
 * Stops the dog if it is moving and then plays a random numbered Finger animation, falling back to
 * the plain Finger animation, or ends the action if neither exists. A pending interrupt ends the
 * action before any animation starts, and reset removes the dog's happy particles.
 */
using manager;
using System;
using UnityEngine;

public class FingerInterruption : Interruption {

    public static readonly int randomAnimCount = 2;
    public static readonly string animName = "Finger";

    public FingerInterruption(DogAI dog, GameScene scene, string name, int layer) : base(dog, scene, name, layer) {
    }

    public override void StartAction()
    {
        base.StartAction();

        if (dog.IsMoving())
        {
            // StartFinger runs as the StopMoving callback once the dog has stopped.
            dog.StopMoving(StartFinger);
        }
        else
        {
            StartFinger();
        }
    }

    public void StartFinger() {
        if (onInterrupt != null)
        {
            ActionComplete(false);
            return;
        }

        // The upper bound is exclusive, so rand is 1 or 2, giving Finger1 or Finger2.
        int rand = UnityEngine.Random.Range(1, randomAnimCount + 1);

        string randomFingerAnimName = animName + rand;

        GlobalAction randomFingerAnim = dog.GetActionByName(randomFingerAnimName);

        if (randomFingerAnim != null)
        {
            dog.PlayAction(dog.GetActionByName(randomFingerAnimName));
        }
        else {
            randomFingerAnim = dog.GetActionByName(animName);
            if (randomFingerAnim != null)
            {
                dog.PlayAction(dog.GetActionByName(animName));
            }
            else {
                ActionComplete(false);
            }
        } 
    }

    protected override void ActionCompleteReset()
    {
        // Does not call the base reset; it only removes the happy particles.
        ParticlesManager.GetInstance().RemoveParticles(dog.happyParticles, false);
    }

}
