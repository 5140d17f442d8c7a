/*
 * Draws a full-screen color overlay whose alpha eases from curAlpha toward targetAlpha; pressing
 * Escape jumps straight to the target.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
    public Color color = Color.black;
    public float targetAlpha = 0;
    public float curAlpha = 1;
    public float speed = 1;
    void Update()
    {
        if (Input.GetButtonDown("Escape"))
        {
            curAlpha = targetAlpha;
        }
    }

    void OnGUI()
    {
        // Lerp only approaches the target, so the fade snaps to it once within 0.02 to finish.
        if (Mathf.Abs(curAlpha - targetAlpha) < 0.02f)
        {
            curAlpha = targetAlpha;
        }
        // Each repaint covers deltaTime * speed of the remaining gap, so with speed 1 and a 0.02 s
        // frame it closes 2%.
        if (curAlpha != targetAlpha && Event.current.type == EventType.Repaint)
        {
            // OnGUI runs several times per frame, so the fade advances only on the one repaint.
            curAlpha = Mathf.Lerp(curAlpha, targetAlpha, Time.deltaTime * speed);
        }
        if (curAlpha > 0)
        {
            MyGUI.DrawRectangle(new Rect(0, 0, Screen.width, Screen.height), color, curAlpha);
        }
    }
}
