/*
 * Speech bubble dialog that follows a dog: after being shown, it repositions above the dog in UI
 * space every frame and shrinks with the dog's depth.
 */
using UnityEngine;
using data;
using loader;

public class DogBubble : Dialog {

    public UISprite background;
    private Vector3 birdPosition;
    private DogAI dogAI;
    public UILabel text;
    public UISprite icon;


    public void Show(DogAI dogAI) {
        base.Show();
        this.dogAI = dogAI;
        gameScene = GameScene.instance;
        SetBubblePosition();        
        EventDelegate.Add(background.GetComponent<UIButton>().onClick, InitBubbleClick);
    }

    public void InitBubbleClick() {
      
    }

    public void SetBubblePosition() {
        if (dogAI != null) {
            // Anchors half a unit above the dog, mapped through the main camera to the screen and
            // back through the UI camera.
            birdPosition = new Vector3(dogAI.transform.position.x, dogAI.transform.position.y + 0.5f, dogAI.transform.position.z);
            Vector2 coords = Camera.main.WorldToScreenPoint(birdPosition);
            Vector2 temp = InputController.GetInstance().uiCamera.ScreenToWorldPoint(coords);
            // Scale is 1/|z| capped at 1: a z of -4 gives 0.25 and -0.5 gives 1; a z of 0 gives
            // infinity, which is also capped to 1.
            float scale = 1f / System.Math.Abs(dogAI.transform.position.z);
            if (scale > 1f) {
                scale = 1f;
            }
            // Only x and y follow the dog; the bubble keeps its own z.
            transform.position = new Vector3(temp.x, temp.y, transform.position.z);
            transform.localScale = new Vector3(scale, scale, scale);
       
        }

    }

    void Start() {

    }

    void Update() {
        SetBubblePosition();
    }
}
