/*
 * A tutorial helper made of a character sprite and a speech bubble that slide up from below the
 * screen for each sub-step and slide back down on Close. Init records each part's target height in
 * world space, moves the parts to start positions below the screen and records those as the
 * closing heights. Show then starts the upward tweens. The character moves only when there is no
 * neighbouring sub-step or that step puts it at another x, so it stays put between steps that
 * share a position.
 */
using System;
using manager;
using UnityEngine;

public class TutorialBubble : Dialog
{
	public UILabel emptyLabel;

	public GameObject character;

	public GameObject bubble;

	public UIButton moreButton;

	private TutorialSubStep.TutorialSubStepData subStepData;

	private Vector2 characterSize;

	private Vector2 bubbleSize;

	private float tweenCharacterY;

	private float tweenBubbleY;

	private float closingTweenCharacterY;

	private float closingTweenBubbleY;

	public bool isShowing = false;

	private TutorialSubStep.TutorialSubStepData newSubStepData;

	public bool isTweening = false;

    float aspectRatioBubbleCoef;
    float aspectRatioCharacterCoef;

    /// <summary>
    /// An aspect ratio below this value uses larger left offsets for the slide-in positions.
    /// </summary>
    float iPadAspectRation = 1.35f;

    public TutorialBubble()
	{
	}

	void Awake()
	{
		this.characterSize = this.character.GetComponent<UISprite>().CalculateBounds().size;
		this.bubbleSize = this.bubble.GetComponent<UISprite>().CalculateBounds().size;
		this.bubble.AddComponent<TutorialBubbleTweening>();
	}


	private void Update()
	{
	}

	private void InitWhenReady()
	{
		Init(newSubStepData);
	}

	public void Init(TutorialSubStep.TutorialSubStepData subStepData)
	{
        if (Camera.main.aspect < iPadAspectRation)
        {
            aspectRatioBubbleCoef = 130;
            aspectRatioCharacterCoef = 120;
        }
        else
        {
            aspectRatioBubbleCoef = 30;
            aspectRatioCharacterCoef = 30;
        }

		// While a tween runs, the newest data is kept and Init retries every 0.1 seconds until
		// tweening ends. Earlier pending data is replaced.
		if (this.isTweening)
		{
			this.newSubStepData = subStepData;
			Invoke("InitWhenReady", 0.1f);
			return;
		}

		iTween.Stop(character);
		iTween.Stop(bubble);

		this.subStepData = subStepData;

		character.GetComponent<UISprite>().spriteName = TutorialGuideManager.infoMode + subStepData.characterId;
		// Turns literal backslash-n pairs in the text data into line breaks.
		emptyLabel.text = subStepData.text.Replace("\\n", "\n");


		if (subStepData.prevSubStep == null || subStepData.charPosition.x != subStepData.prevSubStep.subStepData.charPosition.x)
		{
			character.transform.localPosition = subStepData.charPosition;	
			// Read as world y because iTween.MoveTo works in world space by default.
			tweenCharacterY = character.transform.position.y;
		}

		bubble.transform.localPosition = subStepData.bubblePosition;		
		tweenBubbleY = bubble.transform.position.y;

		// Scale and flip are reset before CheckToFlip, so a flip from a previous sub-step does not
		// carry over.
		character.transform.localScale = Vector2.one;
		bubble.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;

		CheckToFlip();

		if (subStepData.prevSubStep == null || subStepData.charPosition.x != subStepData.prevSubStep.subStepData.charPosition.x)
		{
			// The start point sits below the view: local y is -390 minus half the character
			// height, and x is shifted left by the aspect offset. Only y is tweened later, so this
			// x offset stays.
			character.transform.localPosition = new Vector2(subStepData.charPosition.x - aspectRatioCharacterCoef, -390 - characterSize.y/2);
			closingTweenCharacterY = character.transform.position.y;
		}

		bubble.transform.localPosition = new Vector2(subStepData.bubblePosition.x - aspectRatioBubbleCoef, -500 - bubbleSize.y/2);
		closingTweenBubbleY = bubble.transform.position.y;

		if (subStepData.completeEventName.Equals(TutorialManager.ANYWHERE_TOUCH_EVENT))
		{
			moreButton.gameObject.SetActive(true);	
		}
		else
		{
			moreButton.gameObject.SetActive(false);
		}

		Show();
	}

	private void CheckToFlip()
	{
		if (subStepData.fingerId < 0)
		{
			// A negative fingerId mirrors both the character and the bubble horizontally.
			character.transform.localScale = new Vector2(- 1, character.transform.localScale.y);
			bubble.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
		}
	}

	public override void TweenDialog()
	{
		if (subStepData.prevSubStep == null || subStepData.charPosition.x != subStepData.prevSubStep.subStepData.charPosition.x)
		{
			iTween.MoveTo(character, iTween.Hash("y", tweenCharacterY, "time", 0.5, "transition", "linear"));			
		}
		iTween.MoveTo(bubble, iTween.Hash("y", tweenBubbleY, "time", 0.5, "oncomplete", "OnTweenComplete", "transition", "linear"));
	}

	public void Close()
	{
		// Closing follows the opening rule, but checks the next sub-step instead of the previous
		// one.
		if (subStepData.nextSubStep == null || subStepData.nextSubStep.subStepData.charPosition.x != subStepData.charPosition.x)
		{
			iTween.MoveTo(character, iTween.Hash("y", closingTweenCharacterY, "time", 0.2, "oncomplete", "HideDialog", "transition", "linear"));
		}
		iTween.MoveTo(bubble, iTween.Hash("y", closingTweenBubbleY, "time", 0.2, "transition", "linear", "oncomplete", "CloseTweenComplete"));
	}

	public override void Hide()
	{
		base.Hide();
		moreButton.gameObject.SetActive(false);
	}

	public override void Show()
	{
		isShowing = true;
		ClickSound();

		// Replaces the base Show so the dialog opens through these tweens.
		IsReady = false;
		IsOpen = true;
		gameObject.SetActive(IsOpen);		
		TweenDialog();
		EnableBgTween();
	}

	protected override void ScaleDialog()
	{
	}
}
