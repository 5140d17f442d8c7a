using UnityEngine;

public class OnlyForSpecialInterface : MonoBehaviour 
{
	public Manager.InputInterfaces input;

	void Start () 
	{
		// None keeps the object for every input interface; any other value must match the current
		// one.
		if(input != Manager.InputInterfaces.None && input != Manager.InputInterface)
		{
			gameObject.SetActive(false);
		}
	}
}
