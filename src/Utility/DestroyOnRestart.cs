/*
 * Destroys its own object in Awake whenever GameController reports that the level was restarted.
 */
using UnityEngine;

public class DestroyOnRestart : MonoBehaviour 
{
	void Awake () 
	{
		if(GameController.instance.restartedLevel)
		{
			Destroy(gameObject);
		}
	}
}
