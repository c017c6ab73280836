/*
 * Shows a tutorial guide character with a speech bubble and hides it again, using tweens on NGUI
 * sprites. ShowGuide slides the container in, and the container tween's onFinished scales the
 * bubble up. The bubble tween's onFinished then types the text out. CloseGuideTutorial clears
 * those callbacks and plays both tweens in reverse. The container's 0.3 s delay lets the bubble
 * shrink first. Both methods use gameScene, which is set in Start, so neither may be called before
 * Start has run.
 */
using UnityEngine;

public class TutorialGuideManager : MonoBehaviour {
	private static TutorialGuideManager instanse;

	public static readonly string sadMode = "sad";
	public static readonly string happyMode = "happy";
	public static readonly string infoMode = "character_";

	public GameObject tutorialGuideCOntainer;
	public UISprite tutorialBubbleCOntainer;
	public UISprite guide;
	public UILabel tutorialBubbleText;
	private GameScene gameScene;
	private int charsPerSecond = 60;


	private TutorialGuideManager ()
	{
	}

	/// <summary>
	/// Returns the component already placed in the scene, so its serialized fields and Start
	/// are set up on that object.
	/// </summary>
	public static TutorialGuideManager getInstance ()
	{
		if (instanse == null) {
			instanse = FindObjectOfType<TutorialGuideManager> ();
		}
		return instanse;
	}

	public void ShowGuide(string text, string guideImageName)
	{
		guide.spriteName	=	guideImageName;
		gameScene.isTutorialGuideOpen = true;
		// The delays are reset here because CloseGuideTutorial leaves the container tween with a
		// 0.3 s delay.
		tutorialBubbleCOntainer.GetComponent<TweenScale>().delay	=	0.0f;
		tutorialGuideCOntainer.GetComponent<TweenPosition>().delay	=	0.0f;
		tutorialGuideCOntainer.GetComponent<TweenPosition>().Play();

		// These callbacks stay registered until CloseGuideTutorial clears them, so the chain is
		// container, then bubble, then text.
		EventDelegate.Add(tutorialGuideCOntainer.GetComponent<TweenPosition>().onFinished, delegate() 
			{
				ShowBubble();
		});

		EventDelegate.Add(tutorialBubbleCOntainer.GetComponent<TweenScale>().onFinished, delegate() 
		{
			ShowBubbleText(text);
		});
	}

	public void ShowBubble()
	{
		tutorialBubbleCOntainer.GetComponent<TweenScale>().Play();
	}

	public void ShowBubbleText(string bubbleText)
	{
		// A TypewriterEffect is added on every call and removed in CloseGuideTutorial. It is set
		// up before the text is assigned, so the text appears at charsPerSecond.
		tutorialBubbleText.gameObject.AddComponent<TypewriterEffect>();
		tutorialBubbleText.gameObject.GetComponent<TypewriterEffect> ().charsPerSecond = charsPerSecond;
		tutorialBubbleText.text = bubbleText;
	}

	public void CloseGuideTutorial()
	{
		gameScene.isTutorialGuideOpen = false;
		// The callbacks are cleared before the reverse plays so that finishing in reverse does not
		// reopen the bubble or retype the text.
		tutorialGuideCOntainer.GetComponent<TweenPosition>().onFinished.Clear();
		tutorialBubbleCOntainer.GetComponent<TweenScale>().onFinished.Clear();
		tutorialBubbleCOntainer.GetComponent<TweenScale>().delay	=	0.0f;
		tutorialGuideCOntainer.GetComponent<TweenPosition>().delay	=	0.3f;
		tutorialBubbleCOntainer.GetComponent<TweenScale>().PlayReverse();
		tutorialGuideCOntainer.GetComponent<TweenPosition>().PlayReverse();
		Destroy (tutorialBubbleText.gameObject.GetComponent<TypewriterEffect> ());
		tutorialBubbleText.text = string.Empty;
	}

	// Use this for initialization
	void Start () {
		gameScene = GameScene.instance;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
