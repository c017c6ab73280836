/*
 * Info popup for a friend's bird, placed next to the bird on screen. Show fills in the sex icon,
 * the happiness and hunger bars, the background tint and the name from birdController's dogData.
 * The popup's position comes from the birdAI argument: its world position is turned into a screen
 * point, raised or lowered so the popup stays below the top edge, then mapped through viewport
 * coordinates into the UI camera's world space.
 */
using UnityEngine;
using data;
using util;

public class FriendsBirdDialog : Dialog {

	public static readonly string MALE_SPRITE = "boy";
	public static readonly string FEMALE_SPRITE = "girl";

	/// <summary>
	/// Background tints; in setBackground the teenage color takes priority over either gender
	/// color.
	/// </summary>
	private Color maleColor = new Color32(107,218,255,255);
	private Color femaleColor = new Color32(255,69,173,255);
	private Color teenColor = new Color32(240,189,125,255);

	public UILabel birdName;
	public UISprite birdSexSprite;
	public UISprite background;
	public UISprite leftArrow;
	public UISprite rightArrow;
	public UISlider happyProgressBar;
	public UISlider hungerProgressBar;

	public DogAI birdController;
	public Camera uiCamera;

	public UISprite bgOverSprite;

	private Vector3 screenPosition;

	public void Show(DogAI birdAI) {
		base.Show ();

		gameScene = GameScene.instance;
		leftArrow.enabled = true;
		rightArrow.enabled = true;
		setSex (birdController);
		setHappyness (birdController.dogData.happy / birdController.dogData.maxValueHappy);
		setHunger (birdController.dogData.hunger / birdController.dogData.maxValue);
		setBackground (birdController.dogData);
		birdName.text = birdController.dogData.name;

		// Assigning to a Vector2 drops the depth that WorldToScreenPoint returns, leaving only the
		// pixel x and y.
		Vector2 screenPosition = Camera.main.WorldToScreenPoint(birdAI.transform.position);
		screenPosition = new Vector2(screenPosition.x, screenPosition.y);


		// Clamps so that y plus the background height never exceeds the screen. For example, with
		// a screen height of 1080, a background height of 300 and a bird at y 900, y becomes 780.
		if (screenPosition.y + background.height > Screen.height) {
			screenPosition = new Vector2 (screenPosition.x, Screen.height - background.height);
		}

		// Going through viewport coordinates maps the point from the main camera to the UI camera
		// even when the two cameras are set up differently.
		Vector2 viewportPoint = Camera.main.ScreenToViewportPoint(screenPosition);

		Vector2 posInUI = InputController.GetInstance().uiCamera.ViewportToWorldPoint(viewportPoint);

		gameScene.friendsBirdDialogScript.transform.position = posInUI;
	}

	// Use this for initialization
	void Start () {
	}
	
	private void setSex (DogAI birdController) {
		if (birdController.dogData.gender == BirdData.male) {
			birdSexSprite.spriteName = MALE_SPRITE;
		} else {
			birdSexSprite.spriteName = FEMALE_SPRITE;
		}
	}
	
	private void setHappyness (float persent) {
		happyProgressBar.value = persent;
	}
	
	private void setHunger (float persent) {
		hungerProgressBar.value = persent;
	}

	private void setBackground(BirdData birdData) {
		// The teenage check comes first, so a teenage bird gets teenColor whatever its gender.
		if (birdData.age == BirdData.teenage) {
			bgOverSprite.color = teenColor;
		} else if (birdData.gender == BirdData.male) {
			bgOverSprite.color = maleColor;
		} else {
			bgOverSprite.color = femaleColor;
		}
	}
}
