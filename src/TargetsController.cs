/*
 * Forwards a SetState call to every direct child object.
 */
using UnityEngine;

public class TargetsController : MonoBehaviour
{	
	public void SetState(bool state)
	{
		foreach(Transform t in transform)
		{
			t.gameObject.SendMessage("SetState", state);
		}
	}
}
