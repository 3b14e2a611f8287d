/*
 * Sets a random world rotation in Awake, using integer angles from 0 to 379. X and Y are always
 * randomized, while Z is randomized only when randomRotationZ is set and is 0 otherwise.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour 
{
	[SerializeField]
	private bool randomRotationZ;
	
	private Quaternion randomRotation;
	
	private void Awake() 
	{
		
		if(randomRotationZ)
			randomRotation = Quaternion.Euler(Random.Range(0, 380), Random.Range(0, 380), Random.Range(0, 380));
		else
			randomRotation = Quaternion.Euler(Random.Range(0, 380), Random.Range(0, 380), 0);
		
		transform.rotation = randomRotation;
	}
}
