using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Start run in the editor too, so the fixed red style is applied to the
/// prefab while it is edited, not only at runtime.
/// </summary>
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

	/// <summary>
	/// The background is styled before the label; the label depth 20 sits one above the background
	/// depth 19 so the text draws on top.
	/// </summary>
	public void InitStyle()
	{
		this.InitButtonStyle();
		this.InitLabelStyle();
	}

	public void InitLabelStyle()
	{
		// Children are found by the exact names "Label" and "Background"; if either is renamed,
		// that part is silently left unstyled.
		Transform transform = base.transform.FindChild("Label");
		if (transform != null)
		{
			UILabel component = transform.GetComponent<UILabel>();
			if (component != null)
			{
				component.width = 140;
				component.height = 46;
				component.depth = 20;
				component.effectStyle = UILabel.Effect.Shadow;
				component.effectDistance = new Vector2(1f, 3f);
				component.fontSize = 36;
				component.effectColor = this.labelEffectColor;
				// The label is raised 6 units so the text sits centred above its 3-unit downward
				// shadow.
				component.transform.localPosition = new Vector3(0f, 6f, 0f);
			}
		}
	}

	public void InitButtonStyle()
	{
		if (base.GetComponent<UIButton>() != null)
		{
			UIButton component = base.GetComponent<UIButton>();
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
				component2.width = 150;
				component2.height = 60;
				component2.spriteName = "btn_red";
				component2.depth = 19;
			}
		}
	}
}
