using UnityEngine;

/// <summary>
/// Holds the label that NewDogDialog's sell timer writes the remaining time into.
/// </summary>
public class NewDogIconScript : MonoBehaviour
{
    public UILabel timer;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
