/*
 * Component that holds an add button; its Start does nothing.
 */
using UnityEngine;

public class AddFriend : MonoBehaviour {
    public UIButton addBtn;

	void Start () {
	
	}
}
