using UnityEngine;

/// <summary>
/// Shares BigButtonsUtilConstants with ButtonStyleRedBig, so changing those constants resizes both
/// long and big red buttons together.
/// </summary>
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
		// Lookup is by child name; a missing "Label" or UILabel is skipped without error.
		Transform transform = base.transform.FindChild("Label");
		if (transform != null)
		{
			UILabel component = transform.GetComponent<UILabel>();
			if (component != null)
			{
				component.width = BigButtonsUtilConstants.labelWidth;
				component.height = BigButtonsUtilConstants.labelHeight;
				component.depth = BigButtonsUtilConstants.labelDepth;
				component.effectStyle = UILabel.Effect.Shadow;
				component.effectDistance = new Vector2(1f, 3f);
				component.fontSize = BigButtonsUtilConstants.labelFontSize;
				component.effectColor = ButtonStyleRedLong.labelEffectColor;
				component.transform.localPosition = new Vector3(0f, 6f, 0f);
			}
		}
	}

	public void InitButtonStyle()
	{
		if (base.GetComponent<UIButton>() != null)
		{
			UIButton component = base.GetComponent<UIButton>();
			// All four tint states are white, so the sprite shows its own colours unchanged in
			// every button state.
			component.defaultColor = Color.white;
			component.hover = Color.white;
			component.pressed = Color.white;
			component.disabledColor = Color.white;
		}
		Transform transform = base.transform.FindChild("Background");
		if (transform != null)
		{
			UISprite component2 = transform.GetComponent<UISprite>();
			if (component2 != null)
			{
				component2.transform.localPosition = new Vector3(0f, 0f, 0f);
				component2.width = BigButtonsUtilConstants.buttonWidth;
				component2.height = BigButtonsUtilConstants.buttonHeight;
				component2.spriteName = ButtonStyleRedLong.buttonSpriteName;
				component2.depth = BigButtonsUtilConstants.buttonDepth;
			}
		}
	}
}
