/*
 * Generic MonoBehaviour singleton: on first access it searches the scene for a T, caches it, and
 * logs an error and returns null if none exists.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
  
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
  
            if (instance == null)
            {
                Debug.LogError("There is no instance of " + typeof(T) + " in scene.");
            }
  
            return instance;
        }
    }
  
    protected Singleton () {}
}
