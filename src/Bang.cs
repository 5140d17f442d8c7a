/*
 * Plays its sound when sound is enabled in settings, then removes its object two seconds later.
 */
using UnityEngine;

public class Bang : MonoBehaviour {
	// Use this for initialization
	void Start () {
        if (Manager.IsSound)
        {
            GetComponent<AudioSource>().Play();
        }
	    Destroy(gameObject, 2);
	}
}
