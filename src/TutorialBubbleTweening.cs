/*
 * Tween callbacks for the tutorial bubble on the parent object, found in Start. Finishing the
 * close tween clears the bubble's showing and tweening flags and fires the sub-step end event.
 * Finishing the open tween resets the bubble's scale and marks it ready.
 */
using UnityEngine;
using manager;

public class TutorialBubbleTweening : MonoBehaviour {

    private TutorialBubble tutorialBubbleDialog;

	// Use this for initialization
	void Start () {
        tutorialBubbleDialog = transform.parent.gameObject.GetComponent<TutorialBubble>();

    }
	
	// Update is called once per frame
	void Update () {


            }

    public void CloseTweenComplete()
    {
        tutorialBubbleDialog.isShowing = false;
        tutorialBubbleDialog.isTweening = false;
        
        EventManager.TriggerEvent(manager.TutorialManager.SUB_STEP_END_EVENT);
    }

    public virtual void OnTweenComplete()
    {
        tutorialBubbleDialog.gameObject.transform.localScale = new Vector3(1, 1, 1);


        tutorialBubbleDialog.IsReady = true;
    }

    private void HideDialog()
    {
        Debug.Log("hide dialog");
        tutorialBubbleDialog.Hide();
    }
}
