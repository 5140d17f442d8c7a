/*
 * A two-state switch: setting IsActive swaps its sprite, plays a sound on change if sound is on,
 * and sends SetState to a target, which defaults to its parent.
 */
using UnityEngine;

public class TrigerButton : MonoBehaviour
{
	public GameObject target;
	
	public string firstSprite;
	public string secondSprite;
	
	tk2dSprite sprite;
	
	void Start()
	{
		sprite = GetComponent<tk2dSprite>();
		if(target == null)
		{
			target = transform.parent.gameObject;
		}
	}
	
	bool isActive = false;
	public bool IsActive
	{
		set
		{
			if(isActive != value && Manager.IsSound)
			{
				audio.Play();
			}
			isActive = value;
			sprite.SetSprite(value == false ? firstSprite : secondSprite);
			
			if(target != null)
			{
				target.SendMessage("SetState", IsActive);
			}
		}
		get
		{
			return isActive;
		}
	}
	
	public void ChangeState(bool state)
	{
		// The incoming state is inverted, so ChangeState(true) turns the button off.
		state = !state;
		if(state != IsActive)
		{
			IsActive = state;
		}
	}
	
	public void SetState(bool state)
	{
	}
}
