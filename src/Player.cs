/*
 * Drives the player each frame: reads InputController, picks animations and sounds, applies
 * gravity to vertical velocity, moves the CharacterController and updates the camera. Collision
 * callbacks classify each hit by side to end jumps, ground the player, register it on a Platform
 * and push a Box; platforms move it back through MoveWithPlatform.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class Player : GameActor
{
	public bool isGrounded;
	public float curJumpTime;
	float startJumpTime;
	
	public float speed = 3.0f;
	
	public float gravity = 9.8f;
	
	public float pushPower = 2.0f;
	
	public float velocityY;
		
	public float maxJumpTime = 1.5f;
	public float jumpPower = 20.0f;
	public float maxFallingSpeed = -20.0f;
	
	public GameObject deathParticles;
	public AudioClip walkAudio;
	public AudioClip groundAudio;
	public AudioClip frictionAudio;
	
	GameObject platform;
		
	tk2dSprite sprite;
	
	public tk2dSpriteAnimator animation;
	
	CharacterController controller;
	
	protected static Player instance = null;
	
	void Start()
	{
		base.Start();
		controller = GetComponent<CharacterController>();
		sprite = GetComponentInChildren<tk2dSprite>();
		animation = GetComponentInChildren<tk2dSpriteAnimator>();
	}
	
	/// <summary>
	/// Finds the scene's Player on first access and caches it; logs an error and returns null if
	/// none exists.
	/// </summary>
	public static Player Instance
	{ 
		get
        {
          if(instance == null) 
          { 
              instance = (Player) FindObjectOfType(typeof(Player)); 
              if (instance == null) 
              	Debug.LogError("An instance of " + typeof(Player) + 
              		" is needed in the scene, but there is none."); 
          } 
          return instance;
        } 
    }
    
   	float pushTime = 0.0f;
   	
   	bool isPushing = false;
    
	void Update()
	{
		Vector3 move = Vector3.right * speed * InputController.Instance.Horizontal;
				
		if(InputController.Instance.Horizontal != 0)
			sprite.FlipX = InputController.Instance.Horizontal < 0;
		if(Mathf.Abs(InputController.Instance.Horizontal) > 0.2f)
		{
			// Walk animation and sound are held back for 0.05 s after the last push contact, so
			// the Push animation set in OnControllerColliderHit is not overwritten.
			if(Time.time - pushTime > 0.05f)
			{
				animation.Play("Walk");
				if(!audio.isPlaying)
				{
					audio.clip = walkAudio;
					audio.volume = 1.0f;
					audio.loop = true;
					if(Manager.IsSound)
					{
						audio.Play();
					}
				}
			}
		}
		else
		{
			animation.Play("Stay");

			// Stops walking or friction sound but lets a landing sound finish.
			if(audio.clip != groundAudio) 
				audio.Stop();
		}
		// Rising, or falling slower than 80% of the fall cap, shows Jump; faster falls show
		// JumpDown. With maxFallingSpeed -20 the switch is at velocityY -16.
		if(!isGrounded)
			if(velocityY > maxFallingSpeed * 0.8f)
				animation.Play("Jump");
			else
				animation.Play("JumpDown");
			
		if(!isGrounded)
			curJumpTime -= Time.deltaTime;
		
		if(isGrounded && GetObject(Directions.DOWN) == null)
		{	
			isGrounded = false;			
		}
		// Holding jump keeps velocityY at jumpPower until curJumpTime, counted down while
		// airborne, runs out, so jump height grows with hold time up to maxJumpTime.
		if(InputController.Instance.IsJump)
		{
			if(isGrounded)
			{
				curJumpTime = maxJumpTime;
				startJumpTime = Time.time;
				isGrounded = false;
			}
			if(!isGrounded && curJumpTime > 0)
			{
				velocityY = jumpPower;
			}
		}

		velocityY -= gravity * Time.deltaTime;
	
		move += Vector3.up * velocityY;
		
		if(velocityY < maxFallingSpeed)
		{
			velocityY = maxFallingSpeed;
		}
		move *= Time.deltaTime;

		transform.SetZ(0);
		
		controller.Move (move); 		
		
		// Once the surface below is no longer the remembered platform, the player unregisters so
		// it stops receiving that platform's deltas.
		if(platform != null &&  GetObject(Directions.DOWN) != platform)
		{
			Platform platformCS = platform.GetComponent<Platform>();
			
			if(platformCS != null)
			{
				platformCS.RemoveObject(gameObject);
			}
			platform = null;
		}
		
		GameCamera.Instance.UpdatePosition();
	}

	public Directions GetHitPosition(ControllerColliderHit hit)
	{
		// Hits more than 40% of height above or below the centre count as UP or DOWN; others are
		// RIGHT or LEFT by x. With height 2 the band is ±0.8.
		bool isUp = hit.point.y - transform.position.y > (height * 0.8f) / 2.0f;
		bool isDown = hit.point.y - transform.position.y < -(height * 0.8f) / 2.0f;
		
		bool isRight = hit.point.x - transform.position.x > 0.0f;
		
		
		if(isUp)
		{
			return Directions.UP;		
		}
		else if(isDown)
		{
			return Directions.DOWN;
		}
		else if(isRight)
		{
			return Directions.RIGHT;
		}
		else
		{
			return Directions.LEFT;
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) 
	{
		Directions hitPosition = GetHitPosition(hit);
		Rigidbody body = hit.collider.attachedRigidbody;
		Box box = hit.collider.gameObject.GetComponent<Box>();
		
		if(hit.gameObject.tag == "Razer")
		{
			Die();
		}
		//	Hit Up
		if(hitPosition == Directions.UP && velocityY > 0.0f)
		{
			// Bumping the head ends the jump, so holding jump cannot keep pushing upward.
			curJumpTime = 0;
			velocityY = 0;
		}
		//	Hit Down
		if(!isGrounded && hitPosition == Directions.DOWN)
		{
			if(!audio.isPlaying || audio.clip != groundAudio)
			{
				
				audio.clip = groundAudio;
				audio.volume = 1.0f;
				audio.loop = false;
				if(Manager.IsSound && Instance.gameObject.activeSelf)
				{
					audio.Play();					
				}
			}
			isGrounded = true;
		}
		//	For platforms
		if(platform == null)
		{
			if(hitPosition == Directions.DOWN)
			{
				platform = hit.gameObject;
				Platform platformCS = platform.GetComponent<Platform>();
				
				if(platformCS != null)
				{
					platformCS.AddObject(gameObject);
				}
			}
		}
		//	For pushable boxes
		if(box != null && !box.isFalling)   
		{
			//	If horizontal
			if(hitPosition == Directions.LEFT || hitPosition == Directions.RIGHT)
			{
				//	Detect that we are pushing something
				pushTime = Time.time;
				
				//	Play audio
				if(audio.clip != frictionAudio)
				{
					audio.loop = true;
					audio.volume = 0.2f;
					audio.clip = frictionAudio;
					if(Manager.IsSound)
					{
						audio.Play();
					}
				}
				if(Mathf.Abs(InputController.Instance.Horizontal) > 0.2f)
				{
					animation.Play("Push");
				}
				isPushing = true;
				// Pushes the box horizontally at pushPower times the move direction, keeping its
				// vertical velocity.
				body.velocity = new Vector3(hit.moveDirection.x * pushPower, body.velocity.y, 0);
			}
		}
	}
	
	void MoveWithPlatform(Vector3 vec)
	{
		// Applies the platform's per-step delta through the controller so collisions still apply.
		controller.Move(vec);
	}

	public void Die()
	{
		GameObject particles = (GameObject)Instantiate(deathParticles);
		particles.transform.position = transform.position;
		particles.transform.SetZ(-1.0f);
		
		Player.Instance.gameObject.SetActive(false);
		
		Manager.Instance.GameState = Manager.GameStates.LEVEL_COMPLETE;
	}
}
