using UnityEngine;

/// <summary>
/// Carries only the base Dialog behaviour.
/// </summary>
public class ExpDialog : Dialog {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
