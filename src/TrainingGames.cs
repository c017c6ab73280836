/*
 * Listens for recognized gestures while enabled and shows or hides a container of gesture UI
 * across a fixed number of rounds. InitCurrontTrainingItem stores the training item and hides the
 * container. CheckGameOver advances a round counter and reshows the container until the limit is
 * reached, then resets the counter. InitDog copies this dog's transform onto the mini-game dog
 * held by MiniGamesManager and links that dog's TrainingDog back to this component.
 */
using UnityEngine;
using GestureRecognizer;

public class TrainingGames : MonoBehaviour
{
    public TrainingItem currontTrainingItem { get; set; }
    public GameObject guesturesContainer;

    public UIButton squareGuestureBtn;
    public UIButton circleGuestureBtn;
    public UIButton lineGuestureBtn;

    public GameObject dog;


    private int gameCount = 0;
    private int trueAnswer;

    private readonly int GAME_MAX_COUNT = 3;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is attached only while the
        // component is enabled.
        GestureBehaviour.OnGestureRecognition += OnGestureRecognition;
    }
    void OnDisable()
    {
        GestureBehaviour.OnGestureRecognition -= OnGestureRecognition;
    }

    /// <summary>
    /// Unsubscribes from gesture recognition so that no callback reaches a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        GestureBehaviour.OnGestureRecognition -= OnGestureRecognition;
    }

    /// <summary>
    /// Called when gesture is recognized
    /// </summary>
    /// <param name="g">Template.</param>
    /// <param name="r">Result.</param>
    private void OnGestureRecognition(Gesture g, Result r)
    {
        Debug.Log("----------gesture is " + r.Name);
        CheckGesture(r);
    }

    public void InitCurrontTrainingItem(TrainingItem trainingItem)
    {
        currontTrainingItem = trainingItem;

        HideGuesturesContainer();
    }

    /// <summary>  
    /// Check Game  
    /// </summary>  
    public void CheckGesture(Result r)
    {
        // Looks the dog up by name on every check and stores it on the manager, where InitDog
        // reads it; Find yields null if no active object matches.
        MiniGamesManager.GetInstanse().miniGameDog = GameObject.Find("huskydog");

        if (gameCount < GAME_MAX_COUNT)
        {
        }
    }

    public void CheckGameOver()
    {
        // With GAME_MAX_COUNT of 3, calls one and two reshow the container, and call three resets
        // the count to 0 and leaves the container hidden.
        gameCount++;
        if (gameCount >= GAME_MAX_COUNT)
        {
            gameCount = 0;
        }
        else
        {
            ShowGuesturesContainer();
        }
    }

    public void ShowGuesturesContainer()
    {
        guesturesContainer.SetActive(true);
    }

    public void HideGuesturesContainer()
    {
        guesturesContainer.SetActive(false);
    }

    public void InitDog()
    {
        // Needs miniGameDog set beforehand, for example by CheckGesture; position is copied in
        // world space, while scale and rotation are copied as local values.
        MiniGamesManager.GetInstanse().miniGameDog.transform.position = dog.transform.position;
        MiniGamesManager.GetInstanse().miniGameDog.transform.localScale = dog.transform.localScale;
        MiniGamesManager.GetInstanse().miniGameDog.transform.localRotation = dog.transform.localRotation;
        MiniGamesManager.GetInstanse().miniGameDog.GetComponent<TrainingDog>().trainigGames = this;
    }
}
