/*
 * Renames one pet. InitDialog must run before Show, because Show prefills the field from the DogAI
 * found on the given object. Rename sends a non-empty name with the pet's userBirdId. On success
 * the main thread stores the name in dogData, refreshes the bird list and hides the dialog.
 */
using data;
using manager;
using UnityEngine;
using util;

public class RenameBird : Dialog
{
	public UIInput input;

	private string birdname;

	public UILabel title;

	public UILabel renameTxt;

	public UILabel cancelTxt;

	public DogAI birdAI { get; set; }

	private void Start()
	{
		gameScene = GameScene.instance;
	}

	public void InitDialog(GameObject birdObject)
	{
		birdAI = birdObject.GetComponent<DogAI>();
	}

	public override void Show()
	{
		base.Show();
		input.value = birdAI.dogData.name;
		title.text = StringsConstants.change_pet_name;
		renameTxt.text = StringsConstants.rename;
		cancelTxt.text = StringsConstants.cancel;
	}

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public void Rename()
	{
		if (input.value != string.Empty)
		{
			birdname = input.value;
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += HandleSetBirdName;
			HttpClientManager.getInstance().SetBirdName(birdAI.dogData.userBirdId, birdname, requestObject);
		}
		else
		{
			Util.ShowToastMassage(StringsConstants.name_empty_hint, Color.white, UtilConstants.TOAST_TIME);
		}
	}

	private void HandleSetBirdName(object jsonObject)
	{
		// The response body is not read; the name kept in birdname is what gets stored.
		gameScene.RunOnMainThread(SetBirdNameSuccess);
	}

	public void SetBirdNameSuccess()
	{
		birdAI.dogData.name = birdname;
		gameScene.birdListDialog.BirdRename(birdAI);
		Hide();
	}

	public void Cancel()
	{
		Hide();
	}
}
