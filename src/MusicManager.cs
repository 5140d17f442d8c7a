/*
 * Keeps one tagged music object alive across scene loads, where a newly woken copy destroys itself
 * if another exists, and pauses or resumes its audio on request.
 */
using UnityEngine;

public class MusicManager : Singleton<MusicManager> 
{
	void Awake()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("MusicManager");
		if(objs.Length > 1)
		{
			Destroy (this.gameObject);
		}
	}
	
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void SetState(bool state)
	{
		if(!state)
			audio.Pause();
		else if(!audio.isPlaying)
			audio.Play();
	}
}
