/*
 * Each frame casts a beam along its ray object's right direction and stretches the ray to the
 * first hit. A player hit dies, a dynamite hit is detonated, and the particles move to the hit
 * point.
 */
using UnityEngine;

public class Laser : GameActor {
    public GameObject ray;
    public GameObject particles;

    public float distance;
	// Use this for initialization
	void Start () {
        ray.transform.localScale = new Vector3(10, ray.transform.localScale.y, ray.transform.localScale.z);
        ray.transform.localPosition = Vector3.zero;
        // The beam starts at length 10, shifted by half its length so it reaches from the emitter
        // outward.
        ray.transform.Translate(Vector3.right * 5);
	}
	
	// Update is called once per frame
	void Update () {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, ray.transform.TransformDirection(Vector3.right), out hit, 1000))
        {
            distance = Vector3.Distance(transform.position, hit.point);
            ray.transform.localScale = new Vector3(distance, ray.transform.localScale.y, ray.transform.localScale.z);
            // Resetting the local position before Translate stops the half-length offset from
            // accumulating; a hit 4 away gives scale 4 and offset 2. With no hit, the previous
            // length stays.
            ray.transform.localPosition = Vector3.zero;
            ray.transform.Translate(Vector3.right * distance / 2);
            if (hit.collider.gameObject.tag == "Player")
            {
                Player.Instance.Die();
            }
            if (hit.collider.gameObject.tag == "Dynomite")
            {
                hit.collider.gameObject.SendMessage("SetState", true);
            }

            particles.transform.position = hit.point;
        }
	}
}
