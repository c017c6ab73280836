/*
 * Black loading screen with rotating tips and animated dots. Start shows a random tip. Update then
 * cycles the tips in order, changing at random intervals between MIN_TIME and MAX_TIME seconds,
 * and drives the dot animation each frame. onLoadingBlackHide fires onHide once and clears it.
 */
using System;
using Stores;
using UnityEngine;


public class LoadingBlack : MonoBehaviour {

	public UILabel loadingLabel;
	public UILabel dotLabel;
	public event Dialog.DialogAction onHide;
	public bool isOpen = false;

	private bool isInputsDisabled = true;
	private readonly float MIN_TIME = 2f;
	private readonly float MAX_TIME = 8f;
	private readonly int DOT_LABEL_LIMIT = 3;
	/// <summary>
	/// The first change comes after 4 seconds; later intervals are drawn fresh in Update.
	/// </summary>
	private float LABEL_CHANGE_TIME = 4f;
	private float currontTime = 0;
	private int textIndex = 1;
	private float dotCurrTime = 0;
	private readonly float DOT_ANIM_TIME = 0.5f;

	private string[] LOADING_TEXTS = new string[]
	{
		 StringsConstants.cage_loading_text_1
		,StringsConstants.cage_loading_text_2
		,StringsConstants.cage_loading_text_3
		,StringsConstants.cage_loading_text_4
		,StringsConstants.cage_loading_text_5
		,StringsConstants.cage_loading_text_6
		,StringsConstants.cage_loading_text_7
		,StringsConstants.cage_loading_text_8
		,StringsConstants.cage_loading_text_9
	};

	public void onLoadingBlackHide()
	{
		if(onHide != null)
		{
			onHide();
			onHide = null;
		}
	}

	public void Start()
	{
		currontTime = 0f;
		// Rotation starts from tip 0 whatever random tip was shown, so the same tip can appear
		// twice in a row.
		textIndex = 0;
		int labelIndex = UnityEngine.Random.Range(0, LOADING_TEXTS.Length);
		loadingLabel.text = LOADING_TEXTS[labelIndex];
	}

	public void Update()
	{
		if(currontTime >= LABEL_CHANGE_TIME)
		{
			currontTime = 0f;
			// Wraps back to the first tip after the last, e.g. with 9 tips index 9 becomes 0.
			if (textIndex >= LOADING_TEXTS.Length)
			{
				textIndex = 0;
			}
			loadingLabel.text = LOADING_TEXTS[textIndex];
			textIndex++;
			// Random.Range with floats includes both ends, so intervals run from 2 to 8 seconds.
			LABEL_CHANGE_TIME = UnityEngine.Random.Range(MIN_TIME, MAX_TIME);
		}
		currontTime += UnityEngine.Time.deltaTime;
		DotAnimation();
	}

	public void DotAnimation()
	{
		// Every 0.5 s a dot is added until there are 3, and the next tick clears them. The label
		// steps "", ".", "..", "...", taking about 2 s per cycle.
		if(dotCurrTime >= DOT_ANIM_TIME && dotLabel.text.Length < DOT_LABEL_LIMIT)
		{
			dotCurrTime = 0f;
			dotLabel.text += ".";
		}
		else if(dotCurrTime >= DOT_ANIM_TIME && dotLabel.text.Length == DOT_LABEL_LIMIT)
		{
			dotCurrTime = 0f;
			dotLabel.text = string.Empty;
		}
		dotCurrTime += UnityEngine.Time.deltaTime;
	}

	void OnTouchDown()
	{

	   
		
	}
}
