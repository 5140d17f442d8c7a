/*
 * Lifts one Box at a time. While idle, and while its sibling EmptyTrigger reports empty, a box in
 * the trigger is centered on the elevator and the lock object is hidden. The box is then pushed up
 * each frame until it clears the top, when the lock object returns.
 */
using UnityEngine;

public class Elevator : GameActor {
    public GameObject lockObject;
    public GameObject transfer;
    public float speedTrasfer = 10;

    private EmptyTrigger emptyTrigger;

	// Use this for initialization
	void Start () {
        base.Start();

        emptyTrigger = transform.parent.gameObject.GetComponentInChildren<EmptyTrigger>();
	}
	
	// Update is called once per frame
	void Update () {
        if (transfer != null)
        {
            transfer.SendMessage("MoveWithPlatform", Vector3.up * speedTrasfer * Time.deltaTime);
            // The box is released once it is 0.8 above the top edge, so an elevator at y 0 with
            // height 2 releases it above y 1.8.
            if (transfer.transform.position.y > transform.position.y + height / 2 + 0.8f)
            {
                transfer = null;                
                lockObject.SetActive(true);
            }
        }	
	}

    void OnTriggerStay(Collider other)
    {
        if (transfer == null && emptyTrigger.IsEmpty)
        {
            Box box = other.gameObject.GetComponent<Box>();
            if (box != null)
            {
                transfer = other.gameObject;
                transfer.transform.SetX(transform.position.x);
                lockObject.SetActive(false);
                if (Manager.IsSound)
                {
                    audio.Play();
                }
            }
        }
    }
}
