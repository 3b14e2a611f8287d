/*
 * Scales the object uniformly by 1 + sin(timer * speed), which ranges from 0 to 2. Once the scale
 * shrinks below 0.1, it resets the timer and then destroys the parent, destroys itself, or
 * deactivates the parent, checked in that order.
 */
using UnityEngine;

public class WobbleAndDeactivate : MonoBehaviour 
{
	[SerializeField]
	private bool destroy;
	[SerializeField]
	private bool destroyParent;
	[SerializeField]
	private float speed;
	
	private float timer;
	
	public void SetDestroy(bool value)
	{
		destroy = value;
	}
	
	private void Update()
	{
		timer += Time.deltaTime;
		transform.localScale = Vector3.one * (1+1*Mathf.Sin(timer*speed));
		// The scale drops below 0.1 once sin falls below -0.9, at a phase of about 4.26; with
		// speed π this happens about 1.36 seconds after start.
		if(transform.localScale.x < 0.1)
		{
			timer = 0;
			if(destroyParent){
				Destroy(transform.parent.transform.gameObject);
			}
			else if(destroy)
			{
				Destroy(gameObject);
			}
			else
				transform.parent.gameObject.SetActive(false);
		}
	}
}
