/*
 * Shows a smoothed frame time and frame rate as an on-screen label.
 */
using UnityEngine;

/*--------------------------------------------------------------------------*/
public class clFPS : MonoBehaviour
{
    float deltaTime = 0.0f;

    //---
    void Update()
    {
        // Exponential average moving 10% toward each new delta: with steady 0.016 s frames it
        // reads 0.0016, then 0.00304, approaching 0.016.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    //---
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 100, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // Integer math makes the font 2% of the screen height, e.g. 21 px at 1080.
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
