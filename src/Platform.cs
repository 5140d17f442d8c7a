/*
 * Each physics step measures how far the platform moved and sends that delta to every active
 * registered rider as a MoveWithPlatform message, so riders travel with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Platform : GameActor
{
	Vector3 oldPosition;
	
	List<GameObject> movingObjects = new List<GameObject>();
	
	public void AddObject(GameObject go)
	{
		// Duplicates are ignored, so a rider gets each delta once.
		if(movingObjects.IndexOf(go) == -1)
		{
			movingObjects.Add(go);
		}
	}
	
	public void RemoveObject(GameObject go)
	{
		if(movingObjects.IndexOf(go) != -1)
		{
			movingObjects.Remove(go);
		}
	}
	
	void FixedUpdate()
	{
		Vector3 delta = transform.position - oldPosition;
		oldPosition = transform.position;
		
		foreach(GameObject go in movingObjects) 
		{
			if(go != null && go.activeSelf)
			{
				go.SendMessage("MoveWithPlatform", delta);	
			}
		}
	}
}
