/*
 * On start, pins the object to an edge of the GUI camera's view, or the main camera's if there is
 * none. Each nonzero margin sets one axis; later checks win, so right overrides left and bottom
 * overrides top.
 */
using UnityEngine;

public class ToScreenSize : MonoBehaviour 
{
	public float top = 0;
	public float bottom = 0;
	public float left = 0;
	public float right = 0;

	void Start () 
	{
		Camera cam = null;
		GameObject guiCamera = GameObject.Find("GUICamera");
		if(guiCamera != null)
		{
			cam = guiCamera.GetComponent<Camera>();
		}
		else
		{
			cam = Camera.main;
		}
		if(top != 0)
		{
			transform.localPosition = new Vector3(transform.position.x, cam.orthographicSize - top, transform.position.z);
		}
		if(bottom != 0)
		{
			transform.localPosition = new Vector3(transform.position.x, bottom - cam.orthographicSize, transform.position.z);
		}
		if(left != 0)
		{
			// Half the view width is screen width over pixels per unit: 960 wide, 640 high and
			// size 5 give 7.5.
			transform.localPosition = new Vector3(left - Screen.width / (Screen.height / cam.orthographicSize), transform.position.y, transform.position.z);
		}
		if(right != 0)
		{
			transform.localPosition = new Vector3(Screen.width / (Screen.height / cam.orthographicSize) - right, transform.position.y, transform.position.z);
		}
	}
	

}
