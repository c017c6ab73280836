/*
 * Base for popup panels that records the one open panel in the static curOpenedDialog. Show
 * replaces the current panel unless that panel is stationary, shrinks this one to near zero,
 * raises the open events and tweens it to full size. IsReady turns true only when the tween
 * completes. Hide reverses the steps, re-enables the child box colliders and raises the close
 * events.
 */
using UnityEngine;
using loader;
using manager;
using util;

public class SemiDialog : MonoBehaviour
{
	protected static SemiDialog curOpenedDialog;

    // ACTIONS
    public delegate void DialogAction();
    public static event DialogAction onDialogOpened;
    public static event DialogAction onDialogClosed;
    public event DialogAction onShow;
    public event DialogAction onHide;

    [HideInInspector]
    public Dialog dialogToShow;

    public AudioSource clickSoundSource;

    public static SemiDialog GetCurDialog ()
    {
        return curOpenedDialog;
    }

    public bool stationaryDialog { get; set; }

    public bool stayAfterDialog { get; set; }

    public bool IsOpen { get; set; }

	public bool IsReady { get; set; }

    void Start()
    {

    }

    public virtual void Update()
    {

    }

	/// <summary>
	/// While another open panel is stationary, Show returns and changes nothing. Reopening a panel
	/// that is already open runs Hide first, so listeners see a close before the new open.
	/// </summary>
	virtual public void Show(bool isStationary = false)
    {
		if (curOpenedDialog != null && curOpenedDialog != this) {
			if (curOpenedDialog.stationaryDialog) {
				return;
			} else {
				curOpenedDialog.Hide ();
			}
		}
		IsReady = false;
		gameObject.transform.localScale = new Vector3 (0.001f, 0.001f, 0);

		if (IsOpen) {
			Hide ();
		}
			
        if (onDialogOpened != null)
        {
			onDialogOpened ();
        }
        IsOpen = true;

		curOpenedDialog = this;

        stationaryDialog = isStationary;
        gameObject.SetActive(IsOpen);

        if (onShow != null)
        {
			onShow ();
        }

        if (GameScene.instance != null && IsOpen && GameScene.instance.isExpPopupOpened)
        {
            GameScene.instance.CloseExpPopup();
        }

		TweenDialog ();

		// Analytics logs the parent object's name, so the panel needs a parent transform.
		AnalyticsManager.instance.LogEventForDialog(transform.parent.name,"open");
    }

	virtual public void TweenDialog(){
		// iTween calls OnTweenComplete by name after 0.3 seconds, and that call is what sets
		// IsReady.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1 , 1), "time", 0.3f, "oncomplete", "OnTweenComplete"));
	}

	public virtual void OnTweenComplete(){
		gameObject.transform.localScale = new Vector3(1, 1 , 1);
		IsReady = true;
	}

    virtual public bool CheckTouch(Vector2 touchPosition, RaycastHit[] worldHits, RaycastHit[] uiHits)
    {
        return false;
    }

    virtual public void Hide()
    {
        // Does nothing when the panel is not open. curOpenedDialog is cleared whichever panel is
        // recorded there, and onDialogClosed fires before the object is deactivated, while onHide
        // fires after.
        if (IsOpen)
        {
			curOpenedDialog = null;

            gameObject.transform.localScale = new Vector3(0.001f, 0.001f, 0);

            EnableColliders();

            IsOpen = false;
            stationaryDialog = false;

            if (onDialogClosed != null)
            {
				onDialogClosed();
            }

            gameObject.SetActive(IsOpen);

            if (onHide != null)
            {
				onHide();
            }
        }
    }

    /// <summary>
    /// Turns back on every BoxCollider2D and BoxCollider that GetComponentsInChildren finds under
    /// the panel.
    /// </summary>
    void EnableColliders()
    {
        BoxCollider2D[] boxColliders = gameObject.GetComponentsInChildren<BoxCollider2D>();
        for (int i = 0; i < boxColliders.Length; i++)
        {
            boxColliders[i].enabled = true;
        }

        BoxCollider[] boxColliders1 = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxColliders1.Length; i++)
        {
            boxColliders1[i].enabled = true;
        }
    }


}
