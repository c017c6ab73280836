/*
 * Floating toast text that appears at an object or at the screen centre, rises slightly, pops in
 * and fades out, then destroys itself. Awake records the start time and cameras, and Init sets the
 * text, colour and start point. Update drives all three effects from the time since Awake, using
 * one ease-out curve.
 */
using System;
using data;
using loader;
using UnityEngine;
using util;

public class ToastLabel : MonoBehaviour
{
	public UILabel label;

	private GameScene gameScene;
	public UILabel longLabel;
	private Camera mainCamera;
	private Camera uiCamera;

	private Vector2 oldPos;
	private Vector2 newPos;

	public UIPanel panel;

	private Transform fromObject;

	private float startDelay;

	private float startTime;
	private float tweenTime = 2.0f;
	private float scaleTime = 0.2f;
	private float fadeTime = 0.8f;

	private void Awake()
	{
        this.mainCamera = Camera.main;
        this.uiCamera = InputController.GetInstance().uiCamera;
        this.gameScene = this.mainCamera.GetComponent<GameScene>();
        this.panel = GetComponent<UIPanel>();

        // Timing starts when the object wakes, not when Init is called.
        startTime = Time.time;
    }

    void Start()
    {
        // Starts at zero scale so the scale tween grows it from nothing.
        transform.localScale = Vector3.zero;
    }


    private void Update()
	{  		

		// When following a transform, the toast keeps tracking it while it rises.
		if (fromObject != null)
		{
			newPos = fromObject.position;
		}

        // Rises 0.2 world units over tweenTime, which is 2 seconds.
        float coef = Mathf.Clamp((Time.time - startTime) / tweenTime, 0, 1);
        coef = CalculateCoef(coef);
        transform.position = Vector2.Lerp(newPos, newPos + Vector2.up * 0.2f, coef);

        // Scale reaches full size after 2 * 0.2 = 0.4 seconds.
        coef = Mathf.Clamp((Time.time - startTime) / (tweenTime*scaleTime), 0, 1);
        coef = CalculateCoef(coef);
        transform.localScale = Vector3.one * coef;

        // The fade starts at 2 * 0.8 = 1.6 seconds and lasts the remaining 0.4 seconds. The toast
        // is destroyed once fully faded, at about 2 seconds.
        coef = Mathf.Clamp((Time.time - (startTime + tweenTime*fadeTime))/((1 - fadeTime) * tweenTime), 0, 1);
        coef = CalculateCoef(coef);
        this.panel.alpha = 1 - coef;

        oldPos = newPos;
        if (coef >= 1) {
			OnToastComleted ();
		}
    }

    public void Init(Transform fromObj, String toastStr, Color col, float delay)
	{		
		label.text = toastStr;
		label.color = col;
		fromObject = fromObj;
		startDelay = delay;

		Vector2 pos;
		if (fromObject == null)
		{
			pos = uiCamera.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));
		}
		else
		{
			pos = fromObject.position;
		}
		transform.position = newPos = oldPos = pos;
    }
    
    public void OnActionCompleted()
    {   
        UserData userData = DataManager.GetInstanse().userData;
        int oldLevel = userData.level;
        // Requires level to be at least 1 and the leveling table to hold an entry at index level.
        int expForNextLevel = userData.configData.leveling[userData.level];
        int expForCurLevel = userData.configData.leveling[userData.level - 1];
        gameScene.SetCoins(DataManager.GetInstanse().userData.coin);
        gameScene.setExp(userData.experience, expForNextLevel, expForCurLevel, oldLevel);
        gameScene.SetFeathers(DataManager.GetInstanse().userData.feather);
        gameScene.SetFood(DataManager.GetInstanse().userData.food);
        gameScene.SetBone(DataManager.GetInstanse().userData.bone);

        Destroy (this.gameObject);
    }

    public void OnToastComleted(){
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Ease-out curve 1 - (x - 1)^2: an input of 0 gives 0, 0.5 gives 0.75 and 1 gives 1.
	/// </summary>
	public float CalculateCoef(float normalizedLinearCoef){
		return (1.0f - Mathf.Pow(normalizedLinearCoef - 1, 2));
	}
}
