/*
 * Pulses the oven button's icon by enabling its TweenScale, but only while the player's level is
 * at or below buttonsAnimationMaxLevel. Stopping disables the tween at any level.
 */
using util;
using loader;
using UnityEngine;


public class OvenButton : MonoBehaviour
{
    public UISprite icon;
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {      

    }

    public void StartIconAnimation ()
    {
        // Above the level cap, the call leaves the tween as it is.
        if (DataManager.GetInstanse ().userData.level <= DataManager.GetInstanse().userData.configData.buttonsAnimationMaxLevel) {
            icon.GetComponent<TweenScale> ().enabled = true;
        }
    }

    public void StopIconAnimation ()
    {
        icon.GetComponent<TweenScale> ().enabled = false;
    }
}
