/*
 * Gives a subclass T a static Instance that finds the scene's T on first use, caches it, and logs
 * an error and returns null when none exists.
 */
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance = null;
	
	public static T Instance
	{ 
		get
        {
          if(instance == null) 
          { 
              instance = (T) FindObjectOfType(typeof(T)); 
              if (instance == null) 
              	Debug.LogError("An instance of " + typeof(T) + 
              		" is needed in the scene, but there is none."); 
          } 
          return instance;
        } 
    }
}
