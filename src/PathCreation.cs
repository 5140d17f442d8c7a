/*
 * Holds a path's waypoint objects, turns them into positions for movers, and draws red lines
 * between neighbouring points in the editor.
 */
using UnityEngine;

public class PathCreation : MonoBehaviour 
{
	public GameObject[] points;
	
	public Vector3[] GetPath()
	{
		Vector3[] path = new Vector3[points.Length];
		// A null point logs an error and returns null instead of a partial path.
		for(int i = path.Length - 1; i >= 0; i--)
		{
			if(points[i] != null)
			{
				path[i] = points[i].transform.position;
			}
			else
			{
				Debug.LogError ("Can't create path. Empty point: " + i);
				return null;
			}
		}
		return path;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		for(int i = 0; i < points.Length - 1; i++)
		{
			if(points[i] != null && points[i+1] != null)
				Gizmos.DrawLine (points[i].transform.position, points[i+1].transform.position);
		}
	}
}
