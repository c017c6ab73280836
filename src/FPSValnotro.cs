/*
 * Shows a smoothed frame time and FPS readout in the corner, in debug builds only.
 */
using UnityEngine;

public class FPSValnotro : MonoBehaviour {

	private float deltaTime = 0.0f;

	void Update()
	{
        // Samples about 9 frames in 100, since integer Random.Range returns 0 to 99, and moves the
        // average a tenth of the way toward each sample.
        if (Random.Range(0,100) > 90 && Debug.isDebugBuild)
            deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

	void OnGUI()
	{
        if (Debug.isDebugBuild)
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            Rect rect = new Rect(60, 60, w, h * 2 / 50);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 2 / 50;
            style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} FPS)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }


}
