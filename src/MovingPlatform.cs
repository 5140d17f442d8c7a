/*
 * Snaps the object to the path's first point, then has iTween move it along the whole path and
 * back forever, easing each leg.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour 
{
	public PathCreation path;
	public float delay = 0;
	public float speed = 5.0f;
	void Start () 
	{
		transform.position = path.points[0].transform.position;
		iTween.MoveTo(gameObject, 
						iTween.Hash("path", path.GetPath(), 
										"speed", speed,
										"delay", delay,
										"easetype", iTween.EaseType.easeInOutQuad, 
										"loopType", iTween.LoopType.pingPong));
	}
	void Update()
	{
		rigidbody.velocity = Vector3.zero;
	}
}
