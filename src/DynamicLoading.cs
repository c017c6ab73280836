/*
 * Loading indicator with a one-shot hide callback: onLoadingHide invokes its subscribers, then
 * clears the event so each registration fires at most once.
 */
using UnityEngine;
using manager;
using util;

public class DynamicLoading : MonoBehaviour
{
    public UILabel loadingLabel { get; set; }

    

    public bool isOpen;

    public UISprite animatedCircle;
    private bool isInputsDisabled = true;



    public event Dialog.DialogAction onHide;

    public void onLoadingHide()
    {
        if (onHide != null)
        {
            onHide();
            onHide = null;
        }
    } 

    public void Init()
    {
    }


    void OnTouchDown()
    {
    }

}
