/*
 * Routes each frame's touch and mouse input either to open dialogs or to the game world, handles
 * the back key, and turns two-finger touches into pinch and rotate events. Update first runs the
 * pinch state machine, then the back-key dialog handling, then first-touch dispatch. That dispatch
 * uses 2D overlap tests through the UI camera to reach dialogs or the ScreenController. Last comes
 * a 3D raycast that picks one object to receive MouseDown, MouseDrag and MouseUp messages. Update
 * relies on gameScene, dialogList and the other scene references that Start looks up. One static
 * instance is kept and returned by GetInstance.
 */
using manager;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InputController : MonoBehaviour
{
    public delegate void PinchStartDelegate(Vector3 pinchCenter, float pinchDistance);
    public delegate void RotateStartDelegate(Vector3 touchLine);
    /// <summary>
    /// pinchDistance and pinchStartDistance both come from GetPinchDistance, so they are
    /// screen-normalised and can be compared on any resolution.
    /// </summary>
    public delegate void PinchUpdateDelegate(Vector3 pinchCenter, float pinchDistance, float pinchStartDistance);
    public delegate void RotateUpdateDelegate(Vector3 touchLine);
    public delegate void PinchUpdateExtendedDelegate(BitBenderGames.PinchUpdateData pinchUpdateData);
    /// <summary>
    /// Start events are fired from StartPinch and update events from UpdatePinch, only when they
    /// have subscribers.
    /// </summary>
    public event PinchStartDelegate OnPinchStart;
    public event RotateStartDelegate OnRotateStart;
    public event PinchUpdateDelegate OnPinchUpdate;
    public event RotateUpdateDelegate OnRotateUpdate;
    public event PinchUpdateExtendedDelegate OnPinchUpdateExtended;

    /// <summary>
    /// Both stop events fire together from StopPinch once fewer than two touches remain.
    /// </summary>
    public event Action OnPinchStop;
    public event Action OnRotateStop;

    /// <summary>
    /// Passed to OnLongTouch receivers through SendMessage. A receiver that sets
    /// ForwardToDescedants stops the long press from being marked as handled. The same instance is
    /// reused for every message and this class never resets the flag.
    /// </summary>
    public class InputData
    {
        public bool ForwardToDescedants { get; set; }
    }

    /// <summary>
    /// Counts of open dialogs used by the back-key handler; counting stops at
    /// DIALOG_OPEN_IN_DIALOG, so the count is at most 2 before the ad dialog adds one.
    /// </summary>
    private static readonly int NO_OPEN_DIALOG = 0;
    private static readonly int SINGLE_OPEN_DIALOG = 1;
    private static readonly int DIALOG_OPEN_IN_DIALOG = 2;
    /// <summary>
    /// Seconds a stationary first touch must last, measured from touchTime, before OnLongTouch is
    /// sent.
    /// </summary>
    private static readonly float LONG_TOUCH_TIME = 1.0f;

    public Camera uiCamera;

    public GameObject uiPanel;
    public GameObject uiRoot;
    private GameScene gameScene;

    /// <summary>
    /// Reusable result buffer for Physics2D.OverlapPointNonAlloc, sized to dialogList.Length; the
    /// non-alloc call drops hits beyond that size.
    /// </summary>
    private Collider2D[] touchedColliders;
    /// <summary>
    /// 3D hits under the mouse, sorted nearest first; GetPriorityObject reads this, so it must be
    /// refreshed before that call.
    /// </summary>
    private RaycastHit[] raycastHits;
    private ScreenController screenController;

    private bool dragging;
    private bool newTouch;
    private bool longPressDetected;
    private float touchTime;
    /// <summary>
    /// Object that got MouseDown; it receives MouseDrag each held frame and MouseUp on release or
    /// on the next press.
    /// </summary>
    private GameObject colliderTodrag;
    private CagesDialog dialogToDrag;
    public GameObject dialogContainer;
    public Dialog[] dialogList;
    private Dialog openDialog;

    public bool isTutorialMode;

    public static bool gamePaused;

    private InputData inputData = new InputData();

    public static InputController instance;
    private bool isLogSent;

    private Ray mainRay;

    #region Cameraoperations
    /// <summary>
    /// Normalised finger distance at pinch start; Awake sets it to 1 until the first pinch.
    /// </summary>
    float pinchStartDistance;
    List<Vector3> pinchStartPositions;
    List<Vector3> touchPositionLastFrame;
    Vector3 pinchRotationVectorStart = Vector3.zero;
    Vector3 pinchVectorLastFrame = Vector3.zero;
    float totalFingerMovement = 0.0f;
    /// <summary>
    /// Minimum absolute dot of each finger's move direction with screen-up for the move to count as
    /// vertical; 0.7 allows about 45 degrees off vertical.
    /// </summary>
    float tiltMoveDotTreshold = 0.7f;
    /// <summary>
    /// Minimum absolute dot of the finger-to-finger line with screen-right, so tilt applies only
    /// when the fingers sit side by side within about 60 degrees of horizontal.
    /// </summary>
    float tiltHorizontalDotThreshold = 0.5f;
    /// <summary>
    /// True from StartPinch until StopPinch; it decides which pinch call Update makes.
    /// </summary>
    bool isPinching = false;
    bool isClickPrevented;
    Vector3 dragStartOffset;
    #endregion

    public bool IsUIEnabled { get; set; }

    public static InputController GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        //check existence of instance
        //if another instance exists, destroy current object
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy is deferred, so the rest of Awake still runs on this object for this call.
            Destroy(gameObject);
        }
        // One slot per finger; StartPinch and UpdatePinch index [0] and [1] and never resize these
        // lists.
        pinchStartPositions = new List<Vector3>() { Vector3.zero, Vector3.zero };
        touchPositionLastFrame = new List<Vector3>() { Vector3.zero, Vector3.zero };
        pinchStartDistance = 1.0f;
        isPinching = false;
        isClickPrevented = false;
    }

    void Start()
    {
        // Scene objects are found by name, so a missing one throws and skips every later lookup.
        // The exception is logged locally and remotely, not rethrown.
        try
        {
            uiRoot = GameObject.Find("UI Root (2D)");
            uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
            uiPanel = GameObject.Find("UI Panel");
            dialogContainer = GameObject.Find("Dialog Container");
            screenController = GameObject.Find("ScreenLayer").GetComponent<ScreenController>();
            gameScene = Camera.main.GetComponent<GameScene>();
            IsUIEnabled = true;
            // Passing true includes inactive dialogs, so closed dialogs stay in the list and are
            // checked through IsOpen.
            dialogList = dialogContainer.GetComponentsInChildren<Dialog>(true);
            Dialog.onDialogOpened += DisableUITouches;
            Dialog.onDialogClosed += EnableUITouches;
            isTutorialMode = !PreferenceManager.getInstance().IsTutorialPassed();
        }
        catch (Exception e)
        {
            manager.HttpClientManager.getInstance().SendLog(e);
            Debug.LogException(e);
        }
    }

    void Update()
    {

        // Skips the frame until a main camera exists, because the raycasts below need it.
        if (Camera.main == null)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            raycastHits = Physics.RaycastAll(ray)
                                 .OrderBy(h => h.distance)
                                 .ToArray();
        }
        try
        {
            // Pinch state machine: it starts when exactly two touches appear and updates while
            // exactly two remain. It stops once fewer than two remain. With three or more touches
            // it neither updates nor stops.
            if (!isPinching)
            {
                if (BitBenderGames.TouchWrapper.TouchCount == 2)
                {
                    StartPinch();
                    isPinching = true;
                }
            }
            else
            {
                if (BitBenderGames.TouchWrapper.TouchCount < 2)
                {
                    StopPinch();
                    isPinching = false;
                }
                else if (BitBenderGames.TouchWrapper.TouchCount == 2)
                {
                    UpdatePinch();
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The back key is ignored while the tutorial bubble is showing in tutorial mode.
                if (!isTutorialMode || !gameScene.tutorialBubbleScript.isShowing)
                {
                    // Counts open dialogs in dialogList order and stops at the second. openDialog
                    // ends as the first open dialog because the break comes before it is
                    // overwritten. E.g. A open, B closed, C open: A sets the count to 1, C makes
                    // it 2 and breaks, and openDialog stays A.
                    int numDialogOpen = 0;
                    openDialog = null;
                    foreach (Dialog dialog in dialogList)
                    {
                        if (dialog.IsOpen)
                        {
                            numDialogOpen++;
                            if (numDialogOpen == DIALOG_OPEN_IN_DIALOG)
                            {
                                break;
                            }
                            openDialog = dialog;
                        }
                    }
                    // A first open dialog flagged dontCloseInBack makes the back key do nothing.
                    if (openDialog == null || !openDialog.dontCloseInBack)
                    {
                        // With only the shop open and showing content, back returns to the shop
                        // menu instead of closing the shop.
                        if (numDialogOpen == SINGLE_OPEN_DIALOG && gameScene.ShopDialogScript.IsOpen && gameScene.ShopDialogScript.CurrentMode == ShopDialog.ShopMode.content)
                        {
                            gameScene.ShopDialogScript.BackToMenuPanel();
                        }
                        else if (numDialogOpen != NO_OPEN_DIALOG && uiRoot.activeSelf && !openDialog.modalDialog)
                        {
                            // Reached for any other non-zero count when the UI root is active and
                            // the first open dialog is not modal.
                            openDialog.Hide();
                        }

                        // The ad dialog is handled outside dialogList. Bumping the count marks the
                        // press as used, so the world-level actions below do not also run.
                        if (AdDialogScript.instance != null && AdDialogScript.instance.IsOpen)
                        {
                            numDialogOpen++;
                            AdDialogScript.instance.Hide();
                        }
                        // When nothing was closed, back falls through in this order: close chat,
                        // hide a non-stationary semi-dialog, offer quit when offline during
                        // loading, leave close-up view, leave decor mode, and finally show the
                        // exit prompt.
                        if (numDialogOpen == NO_OPEN_DIALOG)
                        {
                            if (gameScene.chatScript.isOpen)
                            {
                                gameScene.chatScript.Close();
                            }
                            else
                            {
                                SemiDialog semiDialog = SemiDialog.GetCurDialog();
                                if (semiDialog != null && semiDialog.IsOpen && !semiDialog.stationaryDialog)
                                {
                                    semiDialog.Hide();
                                }
                                else
                                {
                                    // Offline while the black loading dialog is up, only a quit
                                    // prompt is offered and the rest of the frame's input handling
                                    // is skipped by returning.
                                    if (gameScene != null && gameScene.loadingBlackDialog.isOpen && !HttpClientManager.CheckForInternetConnection())
                                    {
                                        DialogManager.GetInstance().ShowOkDialog(null, StringsConstants.no_network, StringsConstants.quit, () =>
                                        {
                                            gameScene.QuitApplication();
                                        });
                                        return;
                                    }
                                    else if (GameModeManager.instance.IsCloseUpView())
                                    {
                                        GameModeManager.instance.EndCloseUpView();
                                    }
                                    else if (GameModeManager.instance.IsDecorMode())
                                    {
                                        GameModeManager.instance.SetInteractionMode();
                                    }
                                    else
                                    {
                                        // User data is saved and cages synced before asking, so
                                        // progress is stored whether or not the player confirms
                                        // quitting.
                                        PreferenceManager.getInstance().saveUserData(true, true, true, true, true);
                                        gameScene.callSyncCage();
                                        DialogManager.GetInstance().ShowAlertDialog(null, StringsConstants.exit_game_message, StringsConstants.quit, StringsConstants.cancel, false, () =>
                                            {
                                                gameScene.QuitApplication();
                                            }, () =>
                                            {
                                                DialogManager.GetInstance().HideAlertDialog();
                                            });
                                    }
                                }

                            }
                        }
                    }

                }
            }
            if (Input.touchCount > 0)
            {
                // An open loading dialog ends the frame here, so the mouse handling below is
                // skipped too.
                if (gameScene.loadingDialog.isOpen)
                {
                    return;
                }

                // Only the first touch drives dialog and screen input; two-finger input is handled
                // by the pinch code.
                Touch touch = Input.touches[0];
                bool dialogsOpen = false;
                // Any non-stationary phase restarts the long-press timer, so a long press needs
                // the finger held still for LONG_TOUCH_TIME seconds.
                if (touch.phase != TouchPhase.Stationary)
                {
                    touchTime = Time.time;
                    longPressDetected = false;
                }

                bool alertDialog = false;

                // Stops at the first open dialog; dialogsOpen decides whether the touch goes to
                // dialogs or to the screen.
                foreach (Dialog dialog in dialogList)
                {
                    if (dialog.IsOpen)
                    {
                        if (dialog.tag.Equals("Alert Dialog"))
                        {
                            alertDialog = true;
                        }
                        dialogsOpen = true;
                        break;
                    }
                }

                if (dialogsOpen)
                {
                    // The buffer is reallocated only when the dialog count changes, and its length
                    // caps how many overlapping colliders are seen.
                    if (touchedColliders == null || touchedColliders.Length != dialogList.Length)
                    {
                        touchedColliders = new Collider2D[dialogList.Length];
                    }
                    // Converted through the UI camera because dialog colliders are 2D objects in
                    // UI space.
                    Vector2 pos = uiCamera.ScreenToWorldPoint(touch.position);
                    int hitCount = Physics2D.OverlapPointNonAlloc(pos, touchedColliders);
                    for (int i = 0; i < hitCount; i++)
                    {
                        Collider2D col = touchedColliders[i];
                        if (col.gameObject.GetComponent<Dialog>() != null)
                        {
                            // OnTouchDown goes to the first hit collider that has a Dialog, when
                            // the touch begins.
                            if (touch.phase == TouchPhase.Began)
                            {
                                col.SendMessage("OnTouchDown", inputData, SendMessageOptions.DontRequireReceiver);
                            }
                            alertDialog = true;
                            break;
                        }
                    }
                    // Long-press detection runs only while the friends dialog is open. After the
                    // hold passes LONG_TOUCH_TIME, hit colliders get OnLongTouch in turn. The
                    // first receiver that leaves ForwardToDescedants false sets longPressDetected,
                    // which blocks later colliders and later frames until the finger moves.
                    if (gameScene.friendsDialogScript.IsOpen)
                    {
                        for (int i = 0; i < hitCount; i++)
                        {
                            Collider2D col = touchedColliders[i];
                            if (touch.phase == TouchPhase.Stationary)
                            {
                                if (!longPressDetected && (Time.time - touchTime) > LONG_TOUCH_TIME)
                                {
                                    col.gameObject.SendMessage("OnLongTouch", inputData, SendMessageOptions.DontRequireReceiver);
                                    if (!inputData.ForwardToDescedants)
                                    {
                                        longPressDetected = true;
                                    }
                                }
                            }
                            else
                            {
                                longPressDetected = false;
                                touchTime = Time.time;
                            }
                        }
                    }
                    // OverlapPointNonAlloc fills only the first hitCount slots, so clearing keeps
                    // this frame's colliders from lingering in the shared buffer.
                    Array.Clear(touchedColliders, 0, touchedColliders.Length);
                }
                else
                {
                    bool touchOnDialog = false;
                    Vector2 pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);

                    if (touchedColliders == null || touchedColliders.Length != dialogList.Length)
                    {
                        touchedColliders = new Collider2D[dialogList.Length];
                    }
                    int hitCount = Physics2D.OverlapPointNonAlloc(pos, touchedColliders);
                    for (int i = 0; i < hitCount; i++)
                    {
                        Collider2D col = touchedColliders[i];
                        // A Chat Dialog or UI collider under the point marks the touch as on UI.
                        // ScreenTouchDown and ScreenTouch are then withheld, while the UI-aware
                        // down and the up calls still run.
                        if (col.gameObject.tag.Equals("Chat Dialog") || col.gameObject.tag.Equals("UI"))
                        {
                            touchOnDialog = true;
                            break;
                        }
                    }
                    if (!touchOnDialog)
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            screenController.ScreenTouchDown(touch.position);
                        }
                        else
                        {
                            screenController.ScreenTouch(touch.position);
                        }
                    }
                    // Sent even when the touch is on UI, so ScreenController can hide a
                    // semi-dialog when the press lands outside it.
                    if (touch.phase == TouchPhase.Began)
                    {
                        screenController.ScreenTouchDownWithUI(touch.position);
                    }
                    if (touch.phase == TouchPhase.Ended)
                    {
                        screenController.ScreenTouchUp(touch.position);
                    }
                }
            }

            // Mouse path for the same ScreenController calls. The world calls need
            // AllowWorldTouch, and the UI-aware down needs only AllowWorldTouchWithUI. A release
            // always reaches ScreenTouchUp.
            if (Input.GetMouseButton(0))
            {
                if (AllowWorldTouch())
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        screenController.ScreenTouchDown(Input.mousePosition);
                    }
                    else
                    {
                        screenController.ScreenTouch(Input.mousePosition);
                    }
                }
                if (AllowWorldTouchWithUI())
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        screenController.ScreenTouchDownWithUI(Input.mousePosition);
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                screenController.ScreenTouchUp(Input.mousePosition);
            }

            // On each press the tutorial anywhere-touch event fires, any held target is released,
            // and a new target is picked from a fresh nearest-first raycast.
            if (Input.GetMouseButtonDown(0))
            {
                EventManager.TriggerEvent(TutorialManager.ANYWHERE_TOUCH_EVENT);

                if (colliderTodrag != null)
                {
                    // Sends MouseUp to a target still held from an earlier press before a new one
                    // is chosen.
                    colliderTodrag.SendMessage("MouseUp", SendMessageOptions.DontRequireReceiver);
                }

                mainRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                raycastHits = Physics.RaycastAll(mainRay)
                                     .OrderBy(h => h.distance)
                                     .ToArray();
                if (raycastHits.Length > 0)
                {
                    GameObject go = null;
                    // Outside decor mode, component type decides first: any DirtItem hit beats any
                    // FeederItem, then DogAI, then Nest. Within a type the nearest hit wins.
                    if (!GameModeManager.instance.IsDecorMode())
                    {
                        go = GetPriorityObject("DirtItem", "FeederItem", "DogAI", "Nest");
                    }
                    else
                    {
                        // In decor mode, the only object that can be picked before the fallback is
                        // the item currently held by the confirm dialog.
                        if (gameScene.itemConfirmDialogScript.itemController != null)
                        {
                            for (int i = 0; i < raycastHits.Length; i++)
                            {
                                if (raycastHits[i].collider.gameObject.Equals(gameScene.itemConfirmDialogScript.itemController.gameObject))
                                {
                                    go = raycastHits[i].collider.gameObject;
                                    break;
                                }
                            }
                        }

                    }

                    // Fallback: the nearest hit without PreCalculateItem. If every hit has one,
                    // the loop stops on the farthest hit and uses it. E.g. hits [Pre, Pre, Tree]
                    // give Tree; [Pre, Pre] give the second Pre.
                    if (go == null)
                    {
                        int index = 0;
                        do
                        {
                            go = raycastHits[index++].collider.gameObject;
                        } while (go.GetComponent<PreCalculateItem>() != null && index < raycastHits.Length);
                    }

                    if (go != null)
                    {
                        colliderTodrag = go;
                        colliderTodrag.SendMessage("MouseDown", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            // On release MouseUp is sent before the reference is cleared, ending the drag.
            if (Input.GetMouseButtonUp(0) && colliderTodrag != null)
            {
                colliderTodrag.SendMessage("MouseUp", SendMessageOptions.DontRequireReceiver);
                colliderTodrag = null;
            }

            // MouseDrag is sent every held frame, including the press frame right after MouseDown.
            if (Input.GetMouseButton(0) && colliderTodrag != null)
            {
                colliderTodrag.SendMessage("MouseDrag", SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception e)
        {
            // Only the first exception is sent remotely; every one is still written to the
            // console.
            if (!isLogSent)
            {
                HttpClientManager.getInstance().SendLog(e);
                isLogSent = true;
            }
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Names are tried in argument order, and for each name the hits nearest first, so name order
    /// outranks distance. The string overload of GetComponent matches components by type name.
    /// </summary>
    GameObject GetPriorityObject(params string[] names)
    {
        foreach (string name in names)
        {
            for (int i = 0; i < raycastHits.Length; i++)
            {
                if (raycastHits[i].collider.gameObject.GetComponent(name) != null)
                {
                    return raycastHits[i].collider.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first open dialog in dialogList order, or null when none is open.
    /// </summary>
    public Dialog GetOpenDialog()
    {
        foreach (Dialog dialog in dialogList)
        {
            if (dialog.IsOpen)
            {
                return dialog;
            }
        }
        return null;
    }

    /// <summary>
    /// World touch is refused while loading, or while any dialog other than a tutorial bubble is
    /// open. It is also refused when the pointer is over a Chat Dialog collider, or over a UI
    /// collider unless allowTouchUnderUI is true.
    /// </summary>
    public bool AllowWorldTouch(bool allowTouchUnderUI = false)
    {
        if (gameScene.loadingDialog != null && gameScene.loadingDialog.isOpen) return false;
        foreach (Dialog dialog in dialogList)
        {
            if (dialog.GetComponent<TutorialBubble>() == null && dialog.IsOpen)
            {
                return false;
            }
        }
        Vector2 pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);

        if (touchedColliders == null || touchedColliders.Length != dialogList.Length)
        {
            touchedColliders = new Collider2D[dialogList.Length];
        }
        int hitCount = Physics2D.OverlapPointNonAlloc(pos, touchedColliders);
        for (int i = 0; i < hitCount; i++)
        {
            Collider2D col = touchedColliders[i];
            if (col.gameObject.tag.Equals("Chat Dialog") || col.gameObject.tag.Equals("UI") && !allowTouchUnderUI)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same loading and dialog checks as AllowWorldTouch, but what lies under the pointer is not
    /// checked.
    /// </summary>
    public bool AllowWorldTouchWithUI()
    {
        if (gameScene.loadingDialog.isOpen) return false;
        foreach (Dialog dialog in dialogList)
        {
            if (dialog.GetComponent<TutorialBubble>() == null && dialog.IsOpen)
            {
                return false;
            }
        }
        return true;
    }

    public void EnableUITouches()
    {

    }

    public void DisableUITouches()
    {

    }

    #region Touch2Pinch

    /// <summary>
    /// Stores both fingers as start and last-frame positions and fires start events with their
    /// midpoint and normalised distance. It then resets the rotation baseline and the accumulated
    /// finger movement.
    /// </summary>
    void StartPinch() {
        Vector3 touchPos1 = BitBenderGames.TouchWrapper.Touches[0].Position;
        Vector3 touchPos2 = BitBenderGames.TouchWrapper.Touches[1].Position;

        touchPositionLastFrame[0] = pinchStartPositions[0] = touchPos1;
        touchPositionLastFrame[1] = pinchStartPositions[1] = touchPos2;

        pinchStartDistance = GetPinchDistance(pinchStartPositions[0], pinchStartPositions[1]);

        if (OnPinchStart != null) {
            OnPinchStart((pinchStartPositions[0] + pinchStartPositions[1]) * 0.5f, pinchStartDistance);
        }

        if (OnRotateStart != null) {
            // The rotate vector runs from the first finger to the second; UpdatePinch keeps that
            // order so angle signs stay consistent.
            OnRotateStart(touchPos2 - touchPos1);
        }

        isClickPrevented = true;

        pinchRotationVectorStart = touchPos2 - touchPos1;
        pinchVectorLastFrame = pinchRotationVectorStart;
        totalFingerMovement = 0.0f;
    }

    /// <summary>
    /// Compares this frame's finger line with last frame's to get a signed rotation. When both
    /// fingers move together vertically it also gets a tilt, and it adds to the total finger
    /// movement. It then fires the update events and stores this frame as the new baseline.
    /// </summary>
    void UpdatePinch() {
        Vector3 touchPosition1 = BitBenderGames.TouchWrapper.Touches[0].Position;
        Vector3 touchPosition2 = BitBenderGames.TouchWrapper.Touches[1].Position;

        float pinchDistance = GetPinchDistance(touchPosition1, touchPosition2);

        #region APPLYATION OF CAMERA ROTATION CODE
            Vector3 pinchRotationVector = touchPosition2 - touchPosition1;
            Vector3 pinchRotationVectorCross = Vector3.Cross(pinchVectorLastFrame, pinchRotationVector);
            // A negative cross-product z gives -1 and anything else, including zero, gives +1.
            int clockOrCClocOrTurn = pinchRotationVectorCross.z < 0 ? -1 : 1;

            float pinchRotationAngle = 0f;
            // Vector3.Angle is unsigned, so the sign from the cross product is applied; an
            // unchanged finger line leaves the angle at 0.
            if (!Mathf.Approximately(Vector3.Distance(pinchVectorLastFrame, pinchRotationVector), 0.0f)) {
                pinchRotationAngle = Vector3.Angle(pinchVectorLastFrame, pinchRotationVector) * clockOrCClocOrTurn;
            }
            // Change in finger separation since last frame, in pixels.
            float distanceDif = Mathf.Abs(pinchVectorLastFrame.magnitude - pinchRotationVector.magnitude);

            float pinchRotationAngleNormalized = 0.0f;
            if (!Mathf.Approximately(distanceDif, 0.0f)) {
                // Rotation per pixel of separation change; left at 0 when separation is unchanged,
                // so there is no division by zero. E.g. 10 degrees with a 5 pixel change gives 2.
                pinchRotationAngleNormalized = pinchRotationAngle / distanceDif;
            }

            Vector3 pinchCenter = (touchPosition1 + touchPosition2) * 0.5f;
            float pinchTiltDelta = 0.0f;
            // Each finger's move since last frame as fractions of screen size. E.g. 54 pixels up
            // on a 1080-pixel-high screen gives y 0.05.
            Vector3 touchDelta1 = GetTouchPositionRelative(touchPosition1 - touchPositionLastFrame[0]);
            Vector3 touchDelta2 = GetTouchPositionRelative(touchPosition2 - touchPositionLastFrame[1]);
            float dotTouchDelta1 = Vector2.Dot(touchDelta1.normalized, Vector2.up);
            float dotTouchDelta2 = Vector2.Dot(touchDelta2.normalized, Vector2.up);
            float dotPinchTanget = Vector3.Dot(pinchRotationVector.normalized, Vector3.right);

        // Tilt needs both fingers moving the same vertical way, each within about 45 degrees of
        // vertical, with the finger line within about 60 degrees of horizontal. The tilt is then
        // the mean y move, e.g. 0.04 and 0.06 give 0.05.
        if (Mathf.Sign(dotTouchDelta1) == Mathf.Sign(dotTouchDelta2) && 
            (Mathf.Abs(dotTouchDelta1) > tiltMoveDotTreshold && Mathf.Abs(dotTouchDelta2) > tiltMoveDotTreshold) && 
            (Mathf.Abs(dotPinchTanget) >= tiltHorizontalDotThreshold)) {
            pinchTiltDelta = 0.5f * (touchDelta1.y + touchDelta2.y);
        }

        // Sum of both fingers' normalised moves since StartPinch, which is the only place it is
        // reset.
        totalFingerMovement += touchDelta1.magnitude + touchDelta2.magnitude;
        #endregion

        if (OnPinchUpdate != null) {
            OnPinchUpdate(pinchCenter, pinchDistance, pinchStartDistance);
        }

        if (OnRotateUpdate != null) {
            OnRotateUpdate(pinchRotationVector);
        }

        if (OnPinchUpdateExtended != null) {
            OnPinchUpdateExtended(new BitBenderGames.PinchUpdateData() {
                pinchCenter = pinchCenter,
                pinchDistance = pinchDistance,
                pinchStartDistance = pinchStartDistance,
                pinchAngleDelta = pinchRotationAngle,
                pinchAngleDeltaNormalized = pinchRotationAngleNormalized,
                pinchTiltDelta = pinchTiltDelta,
                pinchTotalFingerMovement = totalFingerMovement
            });
        }

        // The baseline is updated after the events fire, so every delta is measured from the
        // previous frame.
        pinchVectorLastFrame = pinchRotationVector;
        touchPositionLastFrame[0] = touchPosition1;
        touchPositionLastFrame[1] = touchPosition2;
    }

    /// <summary>
    /// Enables or disables every BoxCollider under the chat, but only while chat is open; otherwise
    /// the call does nothing.
    /// </summary>
    public void SetChatState(bool enabled)
    {
        if (gameScene.chatScript.isOpen)
        {
            BoxCollider[] cols = gameScene.chatScript.GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = enabled;
            }
        }
    }


    /// <summary>
    /// Distance in screen-normalised units, with x divided by width and y by height. E.g. 540
    /// pixels apart horizontally on a 1080-wide screen gives 0.5; opposite corners give about
    /// 1.414.
    /// </summary>
    float GetPinchDistance(Vector3 pos0, Vector3 pos1) {
        float dX = Mathf.Abs(pos0.x - pos1.x) / Screen.width;
        float dY = Mathf.Abs(pos0.y - pos1.y) / Screen.height;

        return Mathf.Sqrt((dX * dX) + (dY * dY));
    }

    /// <summary>
    /// Only fires the stop events; Update resets isPinching after this call.
    /// </summary>
    private void StopPinch()
    {
        dragStartOffset = Vector3.zero;

        if (OnPinchStop != null)
        {
            OnPinchStop();
        }

        if (OnRotateStop != null)
        {
            OnRotateStop();
        }
    }

    /// <summary>
    /// x is scaled by screen width and y by screen height; z passes through unchanged.
    /// </summary>
    Vector3 GetTouchPositionRelative(Vector3 touchPosScreen) {
        return new Vector3(touchPosScreen.x / Screen.width, touchPosScreen.y / Screen.height, touchPosScreen.z);
    }
    #endregion
}
