/*
 * Handles screen-level touch calls from InputController. A plain touch-down closes the experience
 * popup and the tutorial guide. A UI-aware touch-down hides the current semi-dialog when the press
 * lands outside it. The scene and its clean sound come from GameScene.instance in Start.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour
{
    private GameScene gameScene;
    private AudioSource cleanSound;
    private readonly float topY = 1.73f;

    // Use this for initialization
    void Start()
    {
        gameScene = GameScene.instance;
        cleanSound = gameScene.cleanSoundSource;
    }

    public void ScreenTouchDown(Vector2 touchPosition)
    {
        if (gameScene.isExpPopupOpened)
        {
            gameScene.CloseExpPopup();
        }
        if (gameScene.isTutorialGuideOpen)
        {
            gameScene.GetComponent<TutorialGuideManager>().CloseGuideTutorial();
        }
    }
    /// <summary>
    /// A disabled BoxCollider on the semi-dialog makes it ignore outside taps. Hits through the UI
    /// camera are checked against the dialog's children first. If none match, main-camera hits go
    /// to CheckTouch, and the dialog hides only when that returns false.
    /// </summary>
    public void ScreenTouchDownWithUI(Vector2 touchPosition)
    {
        SemiDialog semiDialog = SemiDialog.GetCurDialog();
        if (semiDialog != null && semiDialog.IsOpen && !semiDialog.stationaryDialog)
        {
            if (semiDialog.GetComponent<BoxCollider>() != null)
            {
                if (semiDialog.GetComponent<BoxCollider>().enabled == false)
                {
                    return;
                }
            }
            bool touchedOnDialog = false;
            Ray ray = InputController.GetInstance().uiCamera.ScreenPointToRay(touchPosition);
            RaycastHit[] hits = Physics.RaycastAll(ray);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.transform.IsChildOf(semiDialog.transform))
                {
                    touchedOnDialog = true;
                    break;
                }
            }
            if (!touchedOnDialog)
            {
                ray = Camera.main.ScreenPointToRay(touchPosition);
                RaycastHit[] visibleHits = Physics.RaycastAll(ray);

                if (!semiDialog.CheckTouch(touchPosition, visibleHits, hits))
                {
                    semiDialog.Hide();
                }
            }
        }
    }
    public void ScreenTouch(Vector2 touchPosition)
    {

    }
    public void ScreenTouchUp(Vector2 touchPosition)
    {

    }

    /// <summary>
    /// Setting the flag keeps InputController from marking the long press as handled.
    /// </summary>
    void OnLongTouch(InputController.InputData inputData) {
        inputData.ForwardToDescedants = true;
    }
}
