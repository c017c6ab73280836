using UnityEngine;
using data;

/// <summary>
/// Holds only the data it is given through dogData; nothing here reads it.
/// </summary>
public class Egg : MonoBehaviour
{
    public BirdData dogData { get; set; }
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
