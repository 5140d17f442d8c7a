/*
 * SetState(true) shows the second sprite and disables the collider; false restores the first
 * sprite and the collider.
 */
using UnityEngine;

public class TwoStateBox : GameActor
{
	public string firstSprite;
	public string secondSprite;
	
	tk2dSprite sprite;
	
	void Start()
	{
		base.Start();
		sprite = GetComponent<tk2dSprite>();
	}
	
	public void SetState(bool state)
	{
		gameObject.collider.enabled = !state;
		sprite.SetSprite(state == false ? firstSprite : secondSprite);
	}
}
