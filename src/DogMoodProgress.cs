/*
 * Drives an animated mood meter in which a sad sprite's fill covers the happy icon and shrinks as
 * progress grows. Show resets the meter to full sad fill with target 0, removes particles, and
 * pops the widget up from near-zero scale with iTween. IncrementValue raises the target by one
 * sixth per step, or bounces the icon if the sad sprite is already hidden. Update slides the fill
 * toward the target and switches to happy with particles once the fill reaches zero.
 */
using UnityEngine;
using util;
using manager;

public class DogMoodProgress : MonoBehaviour
{

    /// <summary>
    /// At 0.5 per second a full meter fills in 2 seconds. Six increments of 1/6 each reach the top.
    /// </summary>
    public static readonly float slideValuePerSecond = 0.5f;
    public static readonly int stepsCount = 6;

    public UISprite happyObj;
    public UISprite sadSprite;

    private float targetValue;
    private bool IsReady;
    private bool IsOpen;
    private BaseParticleSystem stepParticles;
    private BaseParticleSystem completeParticles;

    public void Show(bool isHappy)
    {
        if (isHappy)
        {
            sadSprite.gameObject.SetActive(false);
        }
        else
        {
            sadSprite.gameObject.SetActive(true);
        }
        sadSprite.fillAmount = 1f;
        targetValue = 0f;
        ParticlesManager.GetInstance().RemoveParticles(completeParticles);
        completeParticles = null;
        ParticlesManager.GetInstance().RemoveParticles(stepParticles);
        stepParticles = null;
        IsReady = false;
        // The widget is shrunk first so the ScaleTo tween grows it from 0.001 to 1 over 0.2
        // seconds.
        ScaleDialog();

        // An already open meter is hidden first, then reactivated on the next line, which restarts
        // the pop-up.
        if (IsOpen)
        {
            Hide();
        }
        IsOpen = true;
        gameObject.SetActive(IsOpen);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "oncomplete", "OnTweenComplete", "transition", "linear"));

    }

    public void OnTweenComplete()
    {
        // Forces the exact final scale once the tween ends.
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        IsReady = true;
    }

    public void Hide()
    {
        ScaleDialog();
        IsOpen = false;
        ParticlesManager.GetInstance().RemoveParticles(completeParticles);
        completeParticles = null;
        ParticlesManager.GetInstance().RemoveParticles(stepParticles);
        stepParticles = null;
        gameObject.SetActive(IsOpen);
    }

    private void ScaleDialog()
    {
        gameObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
    }

    public void UpdateValue(float targetVal)
    {
        targetValue = targetVal;
    }

    public void IncrementValue()
    {
        if (sadSprite.gameObject.activeSelf)
        {
            // Clamped at 1, so a seventh increment leaves the target at 1.
            targetValue += 1f / stepsCount;
            if (targetValue > 1f)
            {
                targetValue = 1f;
            }
        }
        else
        {
            BounceMoodIcon();
        }
        CreateParticles();
    }

    public void SetValue(float targetVal)
    {
        targetValue = targetVal;
        // Unlike UpdateValue, this jumps the fill at once with no animation, for example target
        // 0.25 gives fill 0.75.
        sadSprite.fillAmount = 1f - targetValue;
    }

    public void BounceMoodIcon()
    {
        Util.BounceIcon(happyObj.transform, 2f);
        CreateParticles();
    }

    public void ChangeToHappy()
    {
        sadSprite.gameObject.SetActive(false);
        completeParticles = ParticlesManager.GetInstance().Create("_PickupSmiley", happyObj.transform.position);
        completeParticles.transform.localScale = Vector3.one * 150;
    }

    private void CreateParticles()
    {
        stepParticles = ParticlesManager.GetInstance().Create("_spawnSmile", happyObj.transform.position);
        stepParticles.transform.localScale = Vector3.one * 100;
    }

    public void Update()
    {
        // The meter only moves upward. A target lowered through UpdateValue does not refill the
        // sad sprite.
        float currentValue = 1f - sadSprite.fillAmount;
        if (currentValue < targetValue)
        {
            currentValue += Time.deltaTime * slideValuePerSecond;
            // The fill is clamped so it never passes the target. For example, value 0.5, target
            // 0.667 and deltaTime 0.1 give value 0.55 and fill 0.45.
            sadSprite.fillAmount = 1f - ((currentValue > targetValue) ? targetValue : currentValue);
            // The fill reaches exactly 0 only when it is clamped to a target of 1. After that the
            // value is no longer below the target, so ChangeToHappy runs once.
            if (sadSprite.fillAmount == 0)
            {
                ChangeToHappy();
            }
        }
    }
}
