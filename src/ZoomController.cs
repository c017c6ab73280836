/*
 * Moves the camera in response to the InputController's pinch and rotate events. Outside close-up
 * view a pinch slides the camera from its start pose toward the world point 3 units in front of
 * the screen under the pointer. On release it either starts a close-up on the visible bird object
 * nearest the view direction (when zoomed past 0.7) or runs a coroutine that lerps the camera back
 * to the closest preset. In close-up, pinch changes the LookAtCam offset, rotation turns it, and
 * releasing with the camera high ends the close-up.
 */
using manager;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZoomController : MonoBehaviour
{
    InputController inputController;
    Vector3 mouseStart;
    Vector3 mouseCurrent;
    Vector3 mouseDelta;
    Vector3 mouseOld;

    float radius;
    float angle;

    float timerCounter;

    float zoomAmount;
    float zoomAmountNormalized;

    float a, x, y, z;

    readonly float zoomMin = 2.5f;
    readonly float zoomMax = 0.4f;

    float pinchValue;
    float rotateValue;

    int oldCount, count;

    /// <summary>
    /// -Vector3.one marks lerpStart and lerpEnd as not yet captured for the current gesture.
    /// </summary>
    Vector3 lerpStart = -Vector3.one;
    Vector3 lerpEnd = -Vector3.one;
    Vector3 intersectionPoint;

    Quaternion rotationStart;
    Quaternion rotationEnd;

    Vector3 firstTouch;
    Vector3 secondTouch;

    /// <summary>
    /// Handle of the running return-to-preset coroutine, set back to null when it finishes.
    /// </summary>
    Coroutine putCameraBack;

    Transform dogForCloseup;
    GameScene gameScene;
    LookAtCam lookAtCam;

    bool interrupt;
    float pinchDistance;

    SkinnedMeshRenderer permanentRender;

    float oldDeltaDistance;

    float alfa;
    float beta;
    float gamma;

    /// <summary>
    /// Needs InputController and LookAtCam on the same GameObject.
    /// </summary>
    void Start()
    {
        inputController = GetComponent<InputController>();
        inputController.OnPinchUpdate += OnPinchUpdate;
        inputController.OnPinchStart += OnPinchStart;
        inputController.OnPinchStop += OnPinchStop;
        inputController.OnRotateStart += OnRotateStart;
        inputController.OnRotateUpdate += OnRotateUpdate;
        inputController.OnRotateStop += OnRotateStop;
        lookAtCam = GetComponent<LookAtCam>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 flatNew = new Vector3(transform.position.x, 0, transform.position.z);
            // Records the camera's angle and distance around the origin on the flat plane, signed
            // by the z side.
            a = Mathf.Sign(transform.position.z) * Vector3.Angle(Vector3.right, flatNew - Vector3.zero);
            radius = Vector3.Distance(flatNew, Vector3.zero);
            mouseOld = Input.mousePosition;
            intersectionPoint = -Vector3.one;
        }
        oldCount = Input.touchCount;
    }

    void OnPinchStart(Vector3 pinchCenter, float pinchDistance)
    {
        if (lookAtCam.inTween || IsDialogOpen())
            return;

        if (gameScene == null)
            gameScene = GameScene.instance;

        if (gameScene.showMainViewFlag)
        {
            gameScene.showMainViewFlag = false;
        }

        // A pinch that interrupts a running return keeps the old lerpEnd target and recaptures
        // only the start pose.
        zoomAmount = zoomAmountNormalized = 0f;

        if (putCameraBack != null)
        {
            StopCoroutine(putCameraBack);
            lerpStart = -Vector3.one;
        }
        else
        {
            lerpStart = lerpEnd = -Vector3.one;
        }

        // Seeds the previous distance so the first update measures change from the gesture start.
        oldDeltaDistance = pinchDistance;
    }

    public bool IsDialogOpen()
    {
        // Returns true as soon as any dialog in the InputController's list is open.
        for (int i = 0; i < InputController.GetInstance().dialogList.Length; i++)
        {
            Dialog d = InputController.GetInstance().dialogList[i];
            if (d.IsOpen) {
                return true;
            }
        }
        return false;
    }

    void OnPinchUpdate(Vector3 pinchCenter, float pinchDistance, float pinchStartDistance)
    {
        GameModeManager gm = GameModeManager.instance;
        if (!gm.IsInteractionMode() || IsDialogOpen())
            return;
        float delta = pinchDistance - oldDeltaDistance;
        // pinchValue is the signed running total that close-up view compares with the 0.25
        // threshold.
        pinchValue += delta;
        oldDeltaDistance = pinchDistance;

        // Adjust delta
        float deltaNew = delta * 9f;

        if (!gm.IsCloseUpView())
        {
            Vector3 eulerAngles = transform.eulerAngles;
            // h is the sine of the camera pitch; zooming out is capped so the move along the view
            // line stays within zoomMin height. Example: pitch 30 (h 0.5), y 1.5: at most (2.5 -
            // 1.5) / 0.5 = 2.
            float h = Mathf.Sin(eulerAngles.x / 180 * Mathf.PI);

            if (deltaNew < 0f)
            {
                if (-deltaNew > (zoomMin - transform.position.y) / h)
                {
                    deltaNew = -(zoomMin - transform.position.y) / h;
                }
            }

            // The start pose is captured once per gesture.
            if (lerpStart == -Vector3.one)
            {
                lerpStart = transform.position;
                rotationStart = transform.rotation;
            }

            if (lerpEnd == -Vector3.one)
            {
                // The target is the world point 3 units from the camera under the pointer; the end
                // rotation looks from the start toward it.
                lerpEnd = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
                rotationEnd = Quaternion.LookRotation(lerpEnd - lerpStart);
            }

            zoomAmount += deltaNew;

            float distance = Vector3.Distance(lerpStart, lerpEnd);
            // Example: distance 3 and zoomAmount 1.5 give 0.5, halfway. Values above 1 are capped,
            // negatives are kept, and LerpUnclamped then moves behind the start.
            float zoomNormalized = zoomAmount / distance;

            zoomAmountNormalized = zoomNormalized;
            if (zoomNormalized > 1)
            {
                zoomAmountNormalized = zoomNormalized = 1;
            }
            transform.position = Vector3.LerpUnclamped(lerpStart, lerpEnd, zoomNormalized);
            transform.rotation = Quaternion.Lerp(rotationStart, rotationEnd, zoomNormalized);
        }
        else
        {
            // Once the accumulated pinch exceeds 0.25, each update shifts the offset by half the
            // scaled delta, inverted; zoomAmount is floored at 0 first.
            if (CheckMinPinch(Mathf.Abs(pinchValue)))
            {
                float preDelta = -deltaNew / 2;
                lookAtCam.SetCameraOffset(0, preDelta, preDelta, true);
                if (zoomAmount < 0f)
                {
                    zoomAmount = 0;
                }
                zoomAmount += preDelta;
            }
        }
    }

    void OnRotateStart(Vector3 touchLine)
    {
        if (!GameModeManager.instance.IsCloseUpView() || IsDialogOpen())
            return;

        // Angle of the touch line in degrees, measured from Atan2(x, y).
        beta = Mathf.Atan2(touchLine.x, touchLine.y) / Mathf.PI * 180f;
    }

    void OnRotateUpdate(Vector3 touchLine)
    {
        if (!GameModeManager.instance.IsCloseUpView() || IsDialogOpen())
            return;

        if (!lookAtCam.rotationFlag) {
            lookAtCam.rotationFlag = true;
        }
        alfa = Mathf.Atan2(touchLine.x, touchLine.y) / Mathf.PI * 180f;
        // A line's direction is ambiguous by 180 degrees, so the change is folded into -90 to 90:
        // 170 becomes -10.
        gamma = alfa - beta;
        while (gamma < -90f) gamma += 180f;
        while (gamma > 90f) gamma -= 180f;

        // Rotation is applied only after the absolute turns in this gesture total more than 15
        // degrees.
        rotateValue += Mathf.Abs(gamma);
        if (CheckMinRotation(Mathf.Abs(rotateValue))){
            lookAtCam.Rotate(gamma);
        }

        // beta is refreshed each update so the next gamma is an increment.
        beta = Mathf.Atan2(touchLine.x, touchLine.y) / Mathf.PI * 180f;

    }

    void OnRotateStop()
    {
        rotateValue = 0;
    }

    void OnPinchStop()
    {
        if (lookAtCam.inTween || IsDialogOpen())
        {
            pinchValue = 0;
            return;
        }

        GameModeManager gm = GameModeManager.instance;

        if (gm.IsCloseUpView())
        {
            // Close-up ends when (y - 0.8) / 1.7 exceeds 0.7, i.e. camera height above 1.99.
            if ((transform.position.y - 0.8f) / 1.7f > 0.7f) {
                gm.EndCloseUpView();
                AnalyticsManager.instance.LogEventCloseUpByEventName(AnalyticsManager.EVENT_CLOSE_UP_END, "pinch");
                dogForCloseup = null;
            }
        }
        else {

            if (zoomAmountNormalized > 0.7f)
            {
                IList<GameObject> ls = DataManager.GetInstanse().birdObjects;

                List<GameObject> birdObjectsInScene = new List<GameObject>();
                SkinnedMeshRenderer permanentRender = null;
                for (int i = 0; i < ls.Count; i++)
                {
                    // Uses the first skinned renderer whose name contains body to test whether the
                    // bird is on screen.
                    SkinnedMeshRenderer[] renderers = ls[i].GetComponentsInChildren<SkinnedMeshRenderer>();
                    for (int j = 0; j < renderers.Length; j++)
                    {
                        if (renderers[j].name.Contains("body"))
                        {
                            permanentRender = renderers[j];
                            break;
                        }
                    }
                    if (permanentRender != null && permanentRender.isVisible && ls[i].activeInHierarchy)
                    {
                        birdObjectsInScene.Add(ls[i]);
                    }
                }

                if (birdObjectsInScene.Count > 0)
                {
                    dogForCloseup = GetDogForCloseUp(birdObjectsInScene.ToArray());
                    gm.StartCloseUpView(dogForCloseup, false);
                    AnalyticsManager.instance.LogEventCloseUpByEventName(AnalyticsManager.EVENT_CLOSE_UP_START, "pinch");
                    return;
                }
            }

            // Not zoomed far enough, or no visible bird: the camera glides back to a preset.
            putCameraBack = StartCoroutine(PutCameraBack());
        }
        pinchValue = 0;
    }

    Transform GetDogForCloseUp(GameObject[] dogsInScene)
    {
        // 1000 exceeds any angle (at most 180), so the first object is always taken; an empty
        // array returns null.
        float minAngle = 1000;
        Transform targetDog = null;

        for (int i = 0; i < dogsInScene.Length; i++)
        {
            float angle = Vector3.Angle(transform.forward, dogsInScene[i].transform.position - transform.position);
            if (angle < minAngle)
            {
                minAngle = angle;
                targetDog = dogsInScene[i].transform;
            }
        }

        return targetDog;
    }

    /// <summary>
    /// Snaps to the closest preset at once; gameScene is assigned in OnPinchStart.
    /// </summary>
    public void BackCameraPosition()
    {
        if (!gameScene.showMainViewFlag)
        {
            gameScene.showMainViewFlag = true;
        }

        zoomAmount = zoomAmountNormalized = 0f;

        int idx = gameScene.GetClosestCameraPreset();
        gameScene.SetCameraPosition(gameScene.cameraP[idx], gameScene.cameraR[idx]);
    }

    /// <summary>
    /// Step grows by 1.4 per second, so the glide takes about 0.71 seconds; clamping to 1 lands
    /// exactly on the preset. The chosen preset index is stored on the scene.
    /// </summary>
    IEnumerator PutCameraBack()
    {
        int cameraIndex = gameScene.GetClosestCameraPreset();
        gameScene.cameraIndex = cameraIndex;

        Vector3 cameraPosition = transform.position;
        Vector3 lerpS = cameraPosition;
        Vector3 lerpE = gameScene.cameraP[cameraIndex];

        Quaternion rotationS = transform.rotation;
        Quaternion rotationE = Quaternion.Euler(gameScene.cameraR[cameraIndex]);

        float step = 0f;
        while (step < 1f)
        {
            step += Time.deltaTime * 1.4f;
            if (step > 1)
            {
                step = 1f;
            }
            transform.position = Vector3.Lerp(lerpS, lerpE, step);
            transform.rotation = Quaternion.Lerp(rotationS, rotationE, step);
            yield return null;
        }

        putCameraBack = null;

        if (!gameScene.showMainViewFlag)
        {
            gameScene.showMainViewFlag = true;
        }
    }

    /// <summary>
    /// Both checks compare accumulated totals: over 15 degrees of rotation, over 0.25 of pinch
    /// distance.
    /// </summary>
    bool CheckMinRotation(float delta)
    {
        return delta > 15;
    }

    bool CheckMinPinch(float delta) {
        return delta > 0.25f;
    }
}
