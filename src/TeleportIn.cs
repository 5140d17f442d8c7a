/*
 * Each frame, while the exit trigger is clear, moves one object named Box or Dynomite from the
 * entry trigger to the exit, clears its entry slot and plays a sound.
 */
using UnityEngine;

public class TeleportIn : MonoBehaviour 
{
	
	public EmptyTrigger teleportIn;
	
	public EmptyTrigger teleportOut;
	
	public void ChangeState(bool state)
	{
	}
	void Update()
	{
		if (!teleportIn.IsEmpty && teleportOut.IsEmpty) 
		{
			foreach(GameObject i in teleportIn.objects)
			{
				if (i != null && (i.name == "Box" || i.name == "Dynomite"))
				{
				i.transform.position = teleportOut.gameObject.transform.position;
				teleportIn.objects[teleportIn.objects.IndexOf(i)] = null;
				audio.Play();
				break;
				}
			}
		}	
	}
	
	
}
