using UnityEngine;

/// <summary>
/// Holds grid and prefab references for the clan join list.
/// </summary>
public class JoinTab : MonoBehaviour {
    public GameObject gridView;
    public GameObject clanItemPrefab;

    private UIGrid uiGrid;
    private ClanItem clanItem;
    public Camera uiCamera;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        
    }
}
