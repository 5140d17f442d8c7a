/*
 * Draws an editor marker in the chosen colour: a sphere of the given radius, or a cube sized to
 * the object's scale when it has a BoxCollider, else a cube twice the radius wide; NONE draws
 * nothing.
 */
using UnityEngine;

public class SimpleGizmos : MonoBehaviour
{		
	public enum TypeGizmos
	{
		NONE = 0,
		POINT,
		RECT,
	}
	
	public TypeGizmos type = TypeGizmos.POINT;
	
	public Color color = Color.green;
	
	public float radius = 0.25f;
	
	BoxCollider boxCollider;
		
	void OnDrawGizmos()
	{
		Gizmos.color = color;
		
		switch(type)
		{
		
		case TypeGizmos.POINT:
			Gizmos.DrawSphere(transform.position, radius);
			break;
		case TypeGizmos.RECT:
			boxCollider = collider as BoxCollider;
			if(boxCollider != null)
			{
				Gizmos.DrawCube(transform.position, transform.lossyScale);
			}
			else
			{
				Gizmos.DrawCube(transform.position, Vector3.one * radius * 2);
			}
			break;
		}
	}
}
