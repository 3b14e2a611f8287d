using UnityEngine;

public class RandomRotation : MonoBehaviour 
{
	[SerializeField]
	private bool randomRotationZ;
	
	private Quaternion randomRotation;
	
	private void Awake() 
	{
		
		if(randomRotationZ)
			randomRotation = new Quaternion(Random.Range(0, 380), Random.Range(0, 380), Random.Range(0, 380), 0);
		else
			randomRotation = new Quaternion(Random.Range(0, 380), Random.Range(0, 380), 0, 0);
		
		transform.rotation = randomRotation;
	}
}
