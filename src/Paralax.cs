/*
 * Each frame places the object at a fraction of the main camera's position, giving a parallax
 * layer.
 */
using UnityEngine;

public class Paralax : MonoBehaviour 
{
	
	public float offsetX = 0.5f;
	public float offsetY = 0.1f;
	
	public float addY = 5.0f;
	
	void Update()
	{
		transform.SetX(Camera.main.transform.position.x * offsetX - 20);
		transform.SetY(Camera.main.transform.position.y * offsetY - addY);
	}
}
