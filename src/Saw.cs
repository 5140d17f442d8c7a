/*
 * Spins a saw and, when the player is within 2 units horizontally, slides it away from the player,
 * halting before obstacles and clamped inside its line's ends.
 */
using UnityEngine;

public class Saw : GameActor
{
	public float speed = 5.0f;
	public float turnSpeed = 3.0f;
		
	public float minOffset;
	public float maxOffset;
	
	public bool isMovable = true;
	
	public GameObject line;
	
	void Start()
	{
		base.Start();
		// Limits keep the whole saw on the line: a line at x 0 and width 10 with a saw of width 1
		// gives -4.5 to 4.5.
		minOffset = line.transform.position.x - line.transform.lossyScale.x/2 + transform.lossyScale.x/2;
		maxOffset = line.transform.position.x + line.transform.lossyScale.x/2 - transform.lossyScale.x/2;
	}
	
	void Update()
	{
		transform.RotateAroundLocal(Vector3.forward, Time.deltaTime * turnSpeed);
		
		if(!isMovable)
			return;
		
		float diff = transform.position.x - Player.Instance.transform.position.x;
		
		if(Mathf.Abs(diff) < 2.0f)
		{
			float step = speed * Mathf.Sign(diff) * Time.deltaTime;
			RaycastHit hit;
			// Casts 0.5 plus this step ahead; any hit cancels the move for this frame.
			if(Physics.Raycast(transform.position, Vector3.right * Mathf.Sign(diff), out hit, 0.5f + Mathf.Abs(step)))
				return;
			
			transform.Translate(new Vector3(step, 0, 0));
		}
		
		if(transform.position.x < minOffset)
		{
			transform.SetX(minOffset);
		}
		if(transform.position.x > maxOffset)
		{
			transform.SetX(maxOffset);
		}
	}
}
