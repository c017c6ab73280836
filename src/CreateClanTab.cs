using UnityEngine;

/// <summary>
/// Empty tab component.
/// </summary>
public class CreateClanTab : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
