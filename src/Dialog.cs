/*
 * Base class for popup dialogs. Show plays a sound, closes conflicting popups, activates the
 * object at near-zero scale and tweens it to full size, then marks IsReady when the tween ends.
 * Hide reverses this, re-enables child colliders and tells the dialog queue that the next dialog
 * may proceed. Static events report any dialog opening or closing, while onShow and onHide belong
 * to each instance. Subclasses override InitDialogMode, the sound name and the reward view.
 */
using UnityEngine;
using System.Collections.Generic;
using manager;

public class Dialog : MonoBehaviour {

    /// <summary>
    /// Mode strings that subclasses add to dialogModes in InitDialogMode.
    /// </summary>
    public static string MODE_TYPE_FORCE_SHOW = "force_show";
    public static string MODE_TYPE_QUEUE_LAST = "add_queue_last";
    public static string MODE_TYPE_QUEUE_FIRST = "add_queue_first";
    public static string MODE_TYPE_SUB_DIALOG = "sub_dialog";

    public bool modalDialog { get; set; }
    public bool IsOpen { get; set; }
    public bool IsReady { get; set; }
    public delegate void DialogAction();
    public static event DialogAction onDialogOpened;
    public static event DialogAction onDialogClosed;

    public event DialogAction onShow;

    public event DialogAction onHide;

    public GameScene gameScene;

    [HideInInspector]
    public Dialog dialogToShow;

    public UISprite darkBg;

    public List<RewardData> rewardDataList;

    public bool dontCloseInBack;

    protected List<string> dialogModes = new List<string>();

    public bool instantlyGiveReward = true;

    public virtual string openDialogSoundName {
        get { return "Click"; }
        set { }
    }

    public virtual void InitDialogMode() {
    }

    public List<string> GetDialogModes() {
        return dialogModes;
    }

    void Start() {
        gameScene = GameScene.instance;
    }

    public virtual void Update() {
    }

    public virtual void Show() {
        if (gameScene == null) {
            gameScene = GameScene.instance;
        }
        if (gameScene != null) {
            gameScene.ReleaseBirdsFromFishHouse();
        }
        manager.AssetManager.GetInstance().ClearDownloadDataList();
        ClickSound();
        // Reopening a modal dialog is ignored, though the sound and download clearing above have
        // already run. A non-modal dialog is hidden first and then shown again.
        if (IsOpen) {
            if (modalDialog) {
                return;
            } else {
                Hide();
            }
        }
        IsReady = false;
        // Starts at 0.001 rather than zero; TweenDialog grows it to 1 over 0.2 s.
        transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        if (onDialogOpened != null) {
            onDialogOpened.Invoke();
        }
        IsOpen = true;
        gameObject.SetActive(IsOpen);
        if (onShow != null) {
            onShow.Invoke();
        }
        if (gameScene != null) {
            gameScene.lastDialog = this;
            SemiDialog semiDialog = SemiDialog.GetCurDialog();
            // Semi dialogs are closed unless they are flagged to stay after a dialog opens.
            if (semiDialog != null && semiDialog.IsOpen && !semiDialog.stayAfterDialog) {
                semiDialog.Hide();
            }
            if (gameScene.isExpPopupOpened && IsOpen) {
                gameScene.CloseExpPopup();
            }
        }
        TweenDialog();
        EnableBgTween();
        // Requires the dialog to have a parent transform, whose name is logged as the dialog name.
        AnalyticsManager.instance.LogEventForDialog(transform.parent.name, "open");
    }

    public void EnableBgTween() {
        if (darkBg != null && darkBg.GetComponent<TweenAlpha>() != null) {
            darkBg.GetComponent<TweenAlpha>().enabled = true;
        }
    }

    public virtual void DisableBgTween() {
        if (darkBg != null && darkBg.GetComponent<TweenAlpha>() != null) {
            darkBg.GetComponent<TweenAlpha>().enabled = false;
            // Rewinding lets the next Show fade the background in from the start.
            darkBg.GetComponent<TweenAlpha>().ResetToBeginning();
        }
    }

    public void ClickSound() {
        if (GameScene.instance != null)
            SoundManager.getInstance().playSound(openDialogSoundName, GameScene.instance.dialogSoundSource, false);
    }

    public virtual void TweenDialog() {
        // iTween calls OnTweenComplete by name on this object when the scaling ends.
        iTween.ScaleTo(gameObject, iTween.Hash(new object[] { "scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "oncomplete", "OnTweenComplete", "transition", "linear" }));
    }

    public virtual void OnTweenComplete() {
        transform.localScale = new Vector3(1f, 1f, 1f);
        IsReady = true;
    }

    public virtual void Hide() {
        ScaleDialog();
        // Runs while the object is still active, because GetComponentsInChildren would skip
        // children of an inactive object.
        EnableColliders();
        IsOpen = false;
        modalDialog = false;
        if (onDialogClosed != null) {
            onDialogClosed.Invoke();
        }
        // The object is deactivated only after onDialogClosed fires, so those listeners still see
        // it active.
        gameObject.SetActive(IsOpen);
        if (onHide != null) {
            onHide.Invoke();
        }
        if (gameScene != null) {
            // The queue is told to release the next dialog only when a game scene is set.
            DialogQueueManager.instance.unblockNextDialog(this);
        }
        DisableBgTween();
    }

    protected virtual void ScaleDialog() {
        gameObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
    }

    public virtual void InitRewardView(List<RewardData> listData) {
        rewardDataList = listData;
    }

    /**
     * Method for enabling back all colliders
     */
    private void EnableColliders() {
        BoxCollider2D[] colliders2d = gameObject.GetComponentsInChildren<BoxCollider2D>();

        for (int i = 0; i < colliders2d.Length; i++) {
            colliders2d[i].enabled = true;
        }

        BoxCollider[] collidersThree = gameObject.GetComponentsInChildren<BoxCollider>();

        for (int i = 0; i < collidersThree.Length; i++) {
            collidersThree[i].enabled = true;
        }
    }
}
