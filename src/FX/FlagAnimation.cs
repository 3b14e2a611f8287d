/*
 * Makes a flag wave by bobbing it vertically, swinging its Z rotation and scaling its width by the
 * cosine of the swing phase. Start captures the rest scale and position, and can add a random
 * offset to the timer so that several flags don't move in step.
 */
using UnityEngine;

public class FlagAnimation : MonoBehaviour 
{
	[Range(0, 100)]
	[SerializeField]
	private float swingAmplitude;
	
	[SerializeField]
	[Range(0,20)]
	private float swingSpeed;
	
	[Range(0, 0.1f)]
	[SerializeField]
	private float amplitude;
	
	[SerializeField]
	[Range(0, 20)]
	private float speed;
	
	[SerializeField]
	private bool randomize = true;
	
	private float startScale;
	
	private Vector2 startPosition;
	
	private float timer;
	
	private void Start()
	{
		startScale = transform.localScale.x;
		startPosition = transform.localPosition;
		
		if(randomize)
			timer += Random.value;
	}
	
	private void Update()
	{
		timer += Time.deltaTime;
		transform.localPosition = startPosition + new Vector2(0, Mathf.Sin(timer*speed)*amplitude);
		transform.rotation = Quaternion.Euler(0, 0, swingAmplitude*Mathf.Sin(timer*swingSpeed));
		// Width and rotation share swingSpeed, so the flag is narrowest and flips its X scale sign
		// where the sine swing crosses zero, and is widest at the swing's extremes.
		transform.localScale = new Vector3(Mathf.Cos(timer*swingSpeed)* startScale, startScale, startScale);
	}
}
