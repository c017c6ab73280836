/*
 * Runs a step-by-step gesture tutorial over the main UI panel. Start reads the saved step, then
 * InitGestureTutorial builds the tutorial and background objects and collects the tutorial's
 * children as step objects. A coroutine shows that step after a delay, but only when the saved
 * step is 0. While a step is showing, Update ends it on the next left mouse click, and EndStep
 * hides it, advances the step counter and saves it through PreferenceManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using manager;
using util;
public class GestureTutorialManager : MonoBehaviour {
    public static GestureTutorialManager instance;
    private GameObject gestureTutorial;
    private GameObject gestureTutorialBackground;
    private PreferenceManager preferenceManager;
    /// <summary>
    /// Index of the step being shown. It also indexes titleTexts, so it must be 0 to 3 when a step
    /// starts.
    /// </summary>
    private int currentStep;
    private int oldStep;
    /// <summary>
    /// True from the moment a step is shown until EndStep; Update ignores clicks while it is false.
    /// </summary>
    private bool regularStepStarted;
    private bool stepRequirement;
    private string[] titleTexts = new string[]{ 
        "Pinch In Dog To Interact With Dog",
        "Swipe For Interaction",
        "Your Advertisment Can Be Here !",
        "Pinch Out To Go To Main View"
    };
    private List<GameObject> stepPrefabs = new List<GameObject>();
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(instance);
        }
    }
    void Start () {
        preferenceManager = PreferenceManager.getInstance();
        currentStep = preferenceManager.GetGestureTutorialStep();
        InitGestureTutorial();
	}
	
    void  Update() {
        if (Input.GetMouseButtonDown(0) && regularStepStarted)
        {
            EndStep();
        }
        //type r to reset step to 0
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Removes only the stored step; the in-memory currentStep is not changed.
            PlayerPrefs.DeleteKey(PreferenceManager.PREFERENCE_GESTURE_TUTORIAL_STEP);
        }

    }

    public void InitGestureTutorial()
    {
        GameScene gameScene = GameScene.instance;
        gestureTutorial = GameObject.Instantiate(Resources.Load("Prefabs/GesturesTutorial") as GameObject);
        gestureTutorialBackground = GameObject.Instantiate(Resources.Load("Prefabs/GestureTutorialBackGround") as GameObject);
        // Setting transform.parent keeps world placement, so scale and local position are reset
        // next to put both objects at the panel's origin at unit size.
        gestureTutorial.transform.parent = gameScene.mainUIPnael.transform;
        gestureTutorialBackground.transform.parent = gameScene.mainUIPnael.transform;
        gestureTutorial.transform.localScale = gestureTutorialBackground.transform.localScale = Vector3.one;
        gestureTutorial.transform.localPosition = gestureTutorialBackground.transform.localPosition = Vector3.zero;
        for (int i = 0; i < gestureTutorial.transform.childCount; i++)
        {
            stepPrefabs.Add(gestureTutorial.transform.GetChild(i).gameObject);
        }
        // Only step 0 is started here; with any other saved step nothing is shown.
        if (preferenceManager.GetGestureTutorialStep() == 0)
        {
            StartCoroutine(StartRegularStep(10f));
        }
    }

    public IEnumerator StartRegularStep(float delayTime = 0)
    {
        yield return new WaitForSeconds(delayTime);
        regularStepStarted = true;
        if (!gestureTutorialBackground.activeInHierarchy)
        {
            gestureTutorialBackground.SetActive(true);
        }
        for (int i = 0; i < stepPrefabs.Count; i++)
        {
            // Matching is by substring of the child's name, so step 1 matches every child whose
            // name contains "1", including one containing "10".
            if (stepPrefabs[i].name.Contains(currentStep.ToString()))
            {
                stepPrefabs[i].SetActive(true);
                gestureTutorialBackground.GetComponentInChildren<UILabel>().text = titleTexts[currentStep];
            }
        }
    }

    public void SetStepRequirement()
    {
        stepRequirement = true;
    }
    private void EndStep()
    {
        for (int i = 0; i < stepPrefabs.Count; i++)
        {
            if (stepPrefabs[i].name.Contains(currentStep.ToString()))
            {
                stepPrefabs[i].SetActive(false);
            }
        }
        gestureTutorialBackground.SetActive(false);
        // Only advances and saves the counter; this method does not show the next step.
        currentStep++;
        preferenceManager.SetGestureTutorialStep(currentStep);
        regularStepStarted = false;
        stepRequirement = false;
    }
}
