/*
 * Sets the main camera's background to the inspector color once at start.
 */
using UnityEngine;

public class BackGroundController : MonoBehaviour {
    public Color backgroundColor = Color.black;

	// Use this for initialization
	void Start () {
        Camera.main.backgroundColor = backgroundColor;
	}
}
