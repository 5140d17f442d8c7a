/*
 * Each frame sets isPressed only if some touch's ray from the GUI camera first hits this object's
 * collider.
 */
using UnityEngine;

public class TouchState : MonoBehaviour
{
	public bool isPressed;
	public Camera GUICamera;

	void Update()
	{
		isPressed = false;
		if(Input.touchCount > 0)
		{
			foreach(Touch t in Input.touches)
			{
				Ray ray = GUICamera.ScreenPointToRay (new Vector3(t.position.x, t.position.y, 0));
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.collider.gameObject == gameObject)
					{
						isPressed = true;
						return;
					}
				}
			}
		}
	}
}
