/// <summary>
/// The settings' help page, opened over the game with force-show.
/// </summary>
public class HelpDialog : Dialog
{
	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}
}
