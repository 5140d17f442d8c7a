/*
 * Mirrors a tk2d UI item's held state in isPressed, which is set on down and cleared on release.
 */
using UnityEngine;

public class ButtonState : MonoBehaviour {
    private tk2dUIItem item;

    public bool isPressed = false;

    // Use this for initialization
	void Start () {
        item = GetComponent<tk2dUIItem>();

        item.OnRelease += Release;
        item.OnDown += Down;
	}

    void Release()
    {
        isPressed = false;
    }

    void Down()
    {
        isPressed = true;
    }
}
