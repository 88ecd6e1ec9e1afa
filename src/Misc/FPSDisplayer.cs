/*
 * Shows a smoothed frame time and frame rate in the screen's lower-right corner.
 */
using UnityEngine;

namespace Misc
{
    public class FPSDisplayer : MonoBehaviour
    {
        float deltaTime = 0.0f;

        private void Update()
        {
            // Moves 10% toward each new delta, e.g. average 0.016 and a 0.026 frame give 0.017.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        }

        private void OnGUI()
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            Rect rect = new Rect(-0.02f * w, 0.96f * h, w, 0.02f * h);
            style.alignment = TextAnchor.LowerRight;
            // Two percent of screen height, e.g. 1080 px gives 21.
            style.fontSize = h * 2 / 100;
            style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
}
