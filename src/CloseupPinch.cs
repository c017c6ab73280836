/*
 * Works like the drag closeup but for pinch gestures: a title label plus pinch-in and pinch-out
 * indicator objects that callers switch on and off separately, with no state kept between calls.
 */
using UnityEngine;

public class CloseupPinch : MonoBehaviour {

	public GameObject PinchInGameObject;
	public GameObject PinchOutGameObject;
    public UILabel title;

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Writes straight to the label, so title must be assigned in the Inspector.
    /// </summary>
    public void SetTitle(string titleTxt){
        this.title.text=titleTxt;
    }

	public void ShowPinchOutGameObject(){
		this.PinchOutGameObject.SetActive(true);
	}

	public void HidePinchOutGameObject(){
		this.PinchOutGameObject.SetActive(false);
	}

	public void ShowPinchInGameObject(){
		this.PinchInGameObject.SetActive(true);
	}

	public void HidePinchInGameObject(){
		this.PinchInGameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}
}
