/*
 * Styles a red button both in the editor (through ExecuteInEditMode) and at runtime: Start calls
 * InitStyle, which first sets the UIButton state colors and the "Background" child sprite, then
 * sizes and shadows the "Label" child. Each step looks up its own child and component and skips
 * quietly when either is missing, so a partial hierarchy is styled only where parts exist.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ButtonStyleRed : MonoBehaviour
{
	private const int buttonWidth = 150;

	private const int buttonHeight = 60;

	private const int buttonDepth = 19;

	private const int labelDepth = 20;

	private const int labelWidth = 140;

	private const int labelHeight = 46;

	private const int labelFontSize = 36;

	private const string buttonSpriteName = "btn_red";

	private Color labelEffectColor = new Color32(92, 12, 18, byte.MaxValue);

	private void Start()
	{
		this.InitStyle();
	}

	private void Update()
	{
	}

	public void InitStyle()
	{
		this.InitButtonStyle();
		this.InitLabelStyle();
	}

	public void InitLabelStyle()
	{
		Transform labelTransform = base.transform.FindChild("Label");
		if (labelTransform != null)
		{
			UILabel label = labelTransform.GetComponent<UILabel>();
			if (label != null)
			{
				// Label depth 20 sits one above the background's 19, so NGUI draws the text over
				// the sprite; the 140 by 46 label box fits inside the 150 by 60 background.
				label.width = 140;
				label.height = 46;
				label.depth = 20;
				label.effectStyle = UILabel.Effect.Shadow;
				label.effectDistance = new Vector2(1f, 3f);
				label.fontSize = 36;
				label.effectColor = this.labelEffectColor;
				label.transform.localPosition = new Vector3(0f, 6f, 0f);
			}
		}
	}

	public void InitButtonStyle()
	{
		if (base.GetComponent<UIButton>() != null)
		{
			UIButton button = base.GetComponent<UIButton>();
			button.defaultColor = Color.white;
			button.hover = Color.white;
			button.pressed = Color.white;
			button.disabledColor = Color.white;
		}
		Transform backgroundTransform = base.transform.FindChild("Background");
		if (backgroundTransform != null)
		{
			UISprite backgroundSprite = backgroundTransform.GetComponent<UISprite>();
			if (backgroundSprite != null)
			{
				backgroundSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
				backgroundSprite.width = 150;
				backgroundSprite.height = 60;
				backgroundSprite.spriteName = "btn_red";
				backgroundSprite.depth = 19;
			}
		}
	}
}
