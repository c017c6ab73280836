/*
 * Shows a closeup panel with a settable title label and two drag indicators, left and right. Each
 * Show/Hide method only activates or deactivates its own assigned GameObject.
 */
using UnityEngine;

public class CloseupDrag : MonoBehaviour {

	public GameObject DragLeftGameObject;
	public GameObject DragRightGameObject;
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


	public void ShowDragLeftGameObject(){
		this.DragLeftGameObject.SetActive(true);
	}

	public void HideDragLeftGameObject(){
		this.DragLeftGameObject.SetActive(false);
	}

	public void ShowDragRightGameObject(){
		this.DragRightGameObject.SetActive(true);
	}

	public void HideDragRightGameObject(){
		this.DragRightGameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}
}
