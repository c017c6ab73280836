using UnityEngine;

public class AnimatePawPrefab : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Called when the paw animation finishes, and destroys this paw object.
    /// </summary>
    public void OnPawAnimateComplete()
    {
        NGUITools.Destroy(gameObject);
    }
}
