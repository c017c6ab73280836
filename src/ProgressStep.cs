/*
 * Displays one step of an event progress bar and lets the player claim its reward. SetStepView
 * turns on each of the background, border and image sprites only when given a non-empty name; an
 * image also binds this step and its rewardData to the step's reward view. Only one reward view is
 * open at a time across steps, tracked through a shared static field. A claim goes through the
 * HTTP client, and on success it is applied on the main thread.
 */
using System;
using util;
using manager;
using data;
using UnityEngine;

public class ProgressStep : MonoBehaviour
{
    public UISprite stepBg;

    public UISprite stepBorder;

    public UISprite stepImage;

    public StepRewardView stepRewardView;

    public RewardData rewardData { get; set; }

    public UserProgressiveStep userProgressiveStep { get; set; }

    public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

    public bool canClaim { get; set; }

    void Start ()
    {
        // Applies the inspector-set scale when the step starts.
        transform.localScale = localScale;
    }

    void Update ()
    {
        
    }

    public void SetStepView (string bgSpriteName, string borderSpriteName, string imageSpriteName)
    {
        if (!bgSpriteName.Equals (string.Empty)) {
            stepBg.gameObject.SetActive (true);
            stepBg.spriteName = bgSpriteName;
        } else {
            stepBg.gameObject.SetActive (false);
        }

        if (!borderSpriteName.Equals (string.Empty)) {
            stepBorder.gameObject.SetActive (true);
            stepBorder.spriteName = borderSpriteName;
        } else {
            stepBorder.gameObject.SetActive (false);
        }

        if (!imageSpriteName.Equals (string.Empty)) {
            stepRewardView.progressStep = this;
            stepRewardView.rewardData = rewardData;

            stepImage.gameObject.SetActive (true);
            stepImage.spriteName = imageSpriteName;

            stepRewardView.SetRewardSprite (stepImage);
        } else {
            stepImage.gameObject.SetActive (false);
        }
    }

    public void ShowStepRewardView ()
    {
        // Closes the reward view another step left open, so only one is visible at a time.
        if (FacebookEventProgress.openedStepRewardView != null && !FacebookEventProgress.openedStepRewardView.Equals (stepRewardView)) {
            FacebookEventProgress.openedStepRewardView.gameObject.SetActive (false);
        }

        // Toggling works only for steps that have no user step or are still unclaimed; a claimed
        // step ignores the tap.
        if (userProgressiveStep == null || userProgressiveStep.claimed == 0) {
            if (stepRewardView.gameObject.activeSelf) {
                stepRewardView.gameObject.SetActive (false);
            } else {
                stepRewardView.gameObject.SetActive (true);

                FacebookEventProgress.openedStepRewardView = stepRewardView;
            }
        }
    }

    public void ClaimStepReward (object jsonObject)
    {
        // The response handler runs off the main thread, so UI and state changes are marshalled
        // back. The step is marked claimed, its reward count is added as feathers, and the step is
        // redrawn as done with no image.
        GameScene.instance.RunOnMainThread (delegate {
            userProgressiveStep.claimed = 1;
            stepRewardView.gameObject.SetActive (false);
            ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_ADD_FEATHER, rewardData.valueObject.count);
            SetStepView ("bar-bg-circle", "bar-done", string.Empty);
        });
    }

    public void ClaimProgressiveEvent ()
    {
        // Sends nothing unless canClaim is set, and userProgressiveStep has to be present, since
        // its event and step ids are sent.
        if (canClaim) {
            HttpClientManager.RequestObject request = new HttpClientManager.RequestObject ();
            request.onSuccess += ClaimStepReward;
            HttpClientManager.getInstance ().ClaimProgressiveEvent (userProgressiveStep.userEventId, userProgressiveStep.stepId, request);
        }
    }
}
