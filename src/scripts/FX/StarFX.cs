/*
 * Turns the object to a random Z angle on start, then destroys it after one second of scaled time
 * using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class StarFX : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
		StartCoroutine(DelayedDestroy());
	}
	
	private IEnumerator DelayedDestroy()
	{
		yield return new WaitForSeconds(1);
		Destroy(this.gameObject);
	}
	
	
}
