/*
 * Handles pointer press, drag and release. On press it raycasts from the mouse and stores the hit
 * point as the shared CheckpointGames firstPoint, then asks it to check the action. Drag checks
 * again, and release destroys the tool. checkpointGames must be assigned before any of these
 * calls.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class CheckPointDog : MonoBehaviour
{
    public bool mouseDown;
    private Ray mouseRay;
    public RaycastHit mouseHit;
    public CheckpointGames checkpointGames { get; set; }

    void Start()
    {
        GetComponent<Animator>().Play("Stand");
    }

    void Update()
    {
    }
    
    public bool MouseDown()
    {
        mouseDown = true;
        mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // A miss within 5 units leaves mouseHit at its default value, so firstPoint becomes the
        // zero vector.
        Physics.Raycast(mouseRay, out mouseHit, 5f);
        checkpointGames.firstPoint = mouseHit.point;
        checkpointGames.CheckAction();
        return true;
    }

    public bool MouseDrag()
    {
        checkpointGames.CheckAction();
        return true;
    }

    public bool MouseUp()
    {
        mouseDown = false;
        checkpointGames.DestroyTool();
        return true;
    }

    /// <summary>
    /// Returns the Animator to the "Stand" clip, as Start does.
    /// </summary>
    public void AnimationCompleteEvent()
    {
        GetComponent<Animator>().Play("Stand");
    }
}
