/*
 * An empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using UnityEngine;
using loader;
using manager;


public class SearchClanTab : MonoBehaviour
{
    public SearchClanTab()
    {
        
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

}
