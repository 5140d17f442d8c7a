/*
 * Every frame pulses the color of an attached tk2d sprite, or of a tk2d text mesh when no sprite
 * exists, between two colors with a period of time seconds.
 */
using UnityEngine;

public class Blink : MonoBehaviour {
    public Color firstColor = Color.black;
    public Color secondColor = Color.white;
    public float time = 3;

    private tk2dSprite sprite;
    private tk2dTextMesh text;

	// Use this for initialization
	void Start () {
        sprite = GetComponent<tk2dSprite>();
        text = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
        if (sprite != null)
        {
            // The blend factor is |Time.time % time - 0.5| * 2: at phase 0 it is 1, at 0.5 it is
            // 0, and at 1 it is back to 1. Lerp clamps larger values, so the rest of the period
            // stays on secondColor.
            sprite.color = Color.Lerp(firstColor, secondColor, Mathf.Abs(Time.time % time - 0.5f) * 2);
        }
        else
        {
            text.color = Color.Lerp(firstColor, secondColor, Mathf.Abs(Time.time % time - 0.5f) * 2);
            text.Commit();
        }
	}
}
