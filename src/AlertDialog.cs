/*
 * Shows a general two-button alert whose title, description and button labels are set by the
 * caller. Reset clears both buttons' click handlers, so handlers must be added after it. It also
 * restores the red cancel style and mirrors the OK button's x position against the cancel button.
 * ChangeToGreenCancel and ChangeToPassiveCancel switch the cancel button between two colour
 * styles.
 */
using UnityEngine;

public class AlertDialog : global::Dialog
{
    public UILabel title;

    public UILabel description;

    public UILabel okLabel;

    public UILabel cancelLabel;

    public UIButton okButton;

    public UIButton cancelButton;

    public UIButton closeButton;

    private static readonly string btnred = "btn_red";

    private static readonly string btnGreen = "btn_green";

    /// <summary>
    /// These shadow colours are paired with the red and green cancel sprites.
    /// </summary>
    private Color redLabelEffectColor = new Color32(92, 12, 18, byte.MaxValue);

    private Color greenLabelEffectColor = new Color32(12, 92, 24, byte.MaxValue);

	public override void InitDialogMode()
	{
		dialogModes.Add(global::Dialog.MODE_TYPE_FORCE_SHOW);
		dialogModes.Add(global::Dialog.MODE_TYPE_QUEUE_FIRST);
		dialogModes.Add(global::Dialog.MODE_TYPE_QUEUE_LAST);
	}

	private void Start()
	{
		gameScene = GameScene.instance;
	}

	public void setTitle(string text)
	{
		title.text = text;
	}

	public void setDescription(string text)
	{
		description.text = text;
	}

	public void setOkLabelText(string text)
	{
		okLabel.text = text;
	}

	public void setCancelLabelText(string text)
	{
		cancelLabel.text = text;
	}

	public void Reset()
	{
		okButton.onClick.Clear();
		cancelButton.onClick.Clear();
		ChangeToPassiveCancel();
		// The OK button is mirrored across the centre: cancel at x = -150 puts OK at x = 150,
		// keeping its own y.
		okButton.transform.localPosition = new Vector2(0f - cancelButton.transform.localPosition.x, okButton.transform.localPosition.y);
	}

	public void ChangeToPassiveCancel()
	{
		cancelButton.normalSprite = btnred;
		cancelLabel.effectStyle = UILabel.Effect.Shadow;
		cancelLabel.effectColor = redLabelEffectColor;
		cancelLabel.effectDistance = new Vector2(1f, 3f);
	}

	/// <summary>
	/// Differs from ChangeToPassiveCancel only in the sprite and the shadow colour.
	/// </summary>
	public void ChangeToGreenCancel()
	{
		cancelButton.normalSprite = btnGreen;
		cancelLabel.effectStyle = UILabel.Effect.Shadow;
		cancelLabel.effectColor = greenLabelEffectColor;
		cancelLabel.effectDistance = new Vector2(1f, 3f);
	}

	public override void Hide()
	{
		base.Hide();
	}
}
