/*
 * Shows a titled popup above a roulette egg and hides it when a touch lands where no
 * CircleCollider2D lies under the finger.
 */
using UnityEngine;

public class RouletteEggDialog : Dialog
{
    public UILabel title;
	Collider2D[] touchedColliders;

    void Start()
    {
        
    }

    void Update()
    {
		if (Input.touchCount > 0)
        {
			// The hit buffer is rebuilt whenever the scene's object count changes, so it holds one
			// slot per scene object.
			if(touchedColliders == null || touchedColliders.Length != gameScene.allObjects.Count) {
				touchedColliders = new Collider2D[gameScene.allObjects.Count];
			}

            Touch touch = Input.touches[0];
			Vector2 touchPosition = (Vector2)InputController.GetInstance().uiCamera.ScreenToWorldPoint(touch.position);

			// Only the first count entries are filled; any slots beyond count may hold stale
			// colliders and are not read.
			int count = Physics2D.OverlapPointNonAlloc(touchPosition, touchedColliders);

			bool hideEgg = false;

			for(int i = 0; i < count; i++)
			{
				Collider2D c = touchedColliders[i];

				// A CircleCollider2D under the first touch sets hideEgg, which keeps the popup
				// open.
				if(c is CircleCollider2D) {
					hideEgg = true;
					break;					
				}
			}

			if(!hideEgg) {
				Hide();
			}
        }
    }

    public void Show(string title, GameObject egg)
    {
        base.Show();
        gameScene = GameScene.instance;

		// Offsets the egg's world position by 0.02 to the right and 0.28 up, then passes it
		// through the UI camera's viewport and back to world space before placing the dialog
		// script's transform there.
		Vector2 point = new Vector2(egg.transform.position.x + 0.02f,egg.transform.position.y + 0.28f);
		Vector2 viewportPoint =  InputController.GetInstance().uiCamera.WorldToViewportPoint(point);
		Vector2 pointInWorld = InputController.GetInstance().uiCamera.ViewportToWorldPoint(viewportPoint);

		gameScene.rouletteEggDialogScript.transform.position = (Vector3)pointInWorld;

        this.title.text = title;
    }
}
