/*
 * Styles a red button from BigButtonsUtilConstants sizes and the static sprite name and shadow
 * color declared here. Start, run in the editor too through ExecuteInEditMode, calls InitStyle:
 * button colors and the "Background" sprite are set first, then the "Label" child. Any lookup that
 * finds no child or component skips that part quietly.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ButtonStyleRedLong : MonoBehaviour
{
	public static readonly string buttonSpriteName = "btn_red";

	public static readonly Color labelEffectColor = new Color32(92, 12, 18, byte.MaxValue);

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
				label.width = BigButtonsUtilConstants.labelWidth;
				label.height = BigButtonsUtilConstants.labelHeight;
				label.depth = BigButtonsUtilConstants.labelDepth;
				label.effectStyle = UILabel.Effect.Shadow;
				label.effectDistance = new Vector2(1f, 3f);
				label.fontSize = BigButtonsUtilConstants.labelFontSize;
				label.effectColor = ButtonStyleRedLong.labelEffectColor;
				label.transform.localPosition = new Vector3(0f, 6f, 0f);
			}
		}
	}

	public void InitButtonStyle()
	{
		if (base.GetComponent<UIButton>() != null)
		{
			UIButton button = base.GetComponent<UIButton>();
			// Every state color is white, so hover, press or disable never changes the button's
			// tint.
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
				backgroundSprite.width = BigButtonsUtilConstants.buttonWidth;
				backgroundSprite.height = BigButtonsUtilConstants.buttonHeight;
				backgroundSprite.spriteName = ButtonStyleRedLong.buttonSpriteName;
				backgroundSprite.depth = BigButtonsUtilConstants.buttonDepth;
			}
		}
	}
}
