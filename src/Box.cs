/*
 * Moves a pushable crate under physics. Each fixed step it applies friction or a constant fall
 * speed, probes below with downward rays and switches between falling and resting. Starting a fall
 * locks horizontal motion, aligns x to the grid and unregisters from any Platform. Landing locks
 * vertical motion, crushes the player if still descending, aligns y and registers with a Platform
 * below.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class Box : GameActor
{
    public float gravity = 10;
    public float friction = 0.5f;
    public bool isFalling = false;
    public Vector3 vel;
    public GameObject colObject;

    private Rigidbody rigidbody;
    private GameObject platform = null;

    private float startFallingY;

    // Use this for initialization
    void Start()
    {
        base.Start();

        rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        vel = rigidbody.velocity;
        // Snaps speed under one friction step to zero so friction below does not jitter around rest.
        if (rigidbody.velocity.magnitude < friction)
        {
            rigidbody.velocity = Vector3.zero;
        }

        if (!isFalling)
        {
            rigidbody.velocity -= rigidbody.velocity.normalized * friction;
        }
        else
        {
            rigidbody.velocity = Vector3.down * gravity;
        }

        GameObject below = GetObject(Directions.DOWN);
        colObject = below;
        // Triggers other than the player do not hold the box up, so it falls through them; a
        // player below counts as support.
        if (below == null || (below.collider.isTrigger && below.tag != "Player"))
        {
            if (!isFalling)
            {
                rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                // Within 0.05 of a whole number, x snaps to it, so 3.03 becomes 3.
                if (Mathf.Abs(transform.position.x - Mathf.Round(transform.position.x)) < 0.05f)
                {
                    transform.SetX(Mathf.Round(transform.position.x));
                }
                if (platform != null)
                {
                    platform.GetComponent<Platform>().RemoveObject(gameObject);
                    platform = null;
                }
                isFalling = true;
                startFallingY = transform.position.y;
            }
        } 
        else 
        {            
            if (isFalling)
            {
                if (below.tag == "Player")
                {
                    // Only a box that is still descending kills the player; zero or upward
                    // vertical speed lands harmlessly.
                    if (rigidbody.velocity.y < 0)
                    {
                        Player.Instance.Die();
                    }
                }
                Platform platformCS = below.GetComponent<Platform>();
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                if (platformCS == null)
                {
                    // With no Platform below, y rounds to the nearest whole number, so 2.3 becomes
                    // 2.
                    if (Mathf.Abs(transform.position.y - Mathf.Round(transform.position.y)) < 0.5f)
                    {
                        transform.SetY(Mathf.Round(transform.position.y));
                    }
                }
                else
                {
                    // The box rests on the Platform's top: a platform centered at y 1 with height
                    // 0.5 and a box of height 1 gives 1 + 0.25 + 0.5 = 1.75.
                    transform.SetY(below.transform.position.y + platformCS.height / 2 + height / 2);
                    platformCS.AddObject(gameObject);
                    platform = below;
                }
                // The landing sound plays only after a drop of more than half a unit.
                if (Mathf.Abs(transform.position.y - startFallingY) > 0.5f && Manager.IsSound)
                {
                    audio.Play();
                }
                isFalling = false;
            }
        }
    }

    /// <summary>
    /// Elevator sends this message each frame to carry the box upward.
    /// </summary>
    void MoveWithPlatform(Vector3 vec)
    {
        transform.Translate(vec);
    }
}
