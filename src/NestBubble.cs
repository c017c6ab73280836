/*
 * Shows a floating bubble over a nest in screen space. Each Show method projects a 3D world
 * position to 2D through Util, but only while the game is in interaction mode; in any other mode
 * it hides the bubble. The empty-nest variant also depends on the breed manager's nest allowing a
 * bubble. ShowBreedDialog opens the quest story dialog on its breed tab.
 */
using util;
using loader;
using manager;
using data;
using UnityEngine;

public class NestBubble : MonoBehaviour
{
	private GameScene scene;

	public UISprite BreedNowContainer;
	public UILabel BreedNowLabel;

	public UISprite FreeContainer;
	public UILabel FreeLabel;

    private Vector3 bubblePos = new Vector3();

	void Start ()
	{
		scene = GameScene.instance;
		BreedNowLabel.text = StringsConstants.breed_now;
		FreeLabel.text = StringsConstants.free;
	}

	void Update ()
	{

	}


    private void ShowBubble(Vector3 pos){
        if (GameModeManager.instance.IsInteractionMode ()) {
            gameObject.SetActive (true);
            bubblePos = Util.ConvertPositionFrom3DTo2D (pos);
            // Resets the scale on every show, so any earlier scaling of the bubble does not carry
            // over.
            transform.localScale = Vector3.one;
            setBubblePosition (bubblePos);
        } else {
            HideBubble ();
        }
    }

    public void HideBubble(){
        gameObject.SetActive (false);
    }

	public void setBubblePosition (Vector3 pos)
	{
		transform.position = pos;
	}

	public void ShowEmptyNest (Vector3 pos)
	{
		bool containerFlag = false;
		// With no nest in the breed manager, the flag stays false and the bubble is hidden.
		if (QuestsBreedManager.GetInstance ().nest != null) {
			containerFlag = QuestsBreedManager.GetInstance ().nest.canShowBubble;
		}
		if (containerFlag) {
            ShowBubble (pos);
			BreedNowContainer.gameObject.SetActive (true);
		} else {
           HideBubble ();
		}
	}

	public void ShowBreedDialog ()
	{
		DialogManager.GetInstance ().ShowQuestsStoryDialog (false);
		GameScene.instance.questStoryDialog.CheckBreedTab ();
		GameScene.instance.questStoryDialog.InitBreedTab ();
	}

	public void ShowReadyNest (Vector3 pos)
	{
		ShowBubble (pos);
		// A ready nest reuses the bubble with the breed-now part turned off.
		BreedNowContainer.gameObject.SetActive (false);
	}

	public void ShowReadyBasket(Vector3 pos){
        ShowBubble(pos);
	}


	public void ShowFreeContainer (Vector3 pos)
	{
        ShowBubble (pos);
		FreeContainer.gameObject.SetActive (true);
	}
}
