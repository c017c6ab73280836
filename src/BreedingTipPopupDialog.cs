using UnityEngine;

/// <summary>
/// A popup beside a gene's button telling which genes breed it.
/// </summary>
public class BreedingTipPopupDialog : Dialog
{
	public UISprite geneSprite;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}

	public void Init(GameObject btnPosition, int geneID, bool isCollectMode)
	{
		transform.position = btnPosition.transform.position;
		geneSprite.spriteName = "gene_" + geneID;
	}
}
