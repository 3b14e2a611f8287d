/*
 * Sets an Animator's playback speed to a hundredth of a settable pulse speed, which defaults to
 * 61, giving 0.61. Start freezes the Animator and deactivates this object.
 */
using UnityEngine;
public class BallPulse : MonoBehaviour
{
	
	private Animator animator;
	
	private float speed;
	
	private void Start()
	{
		speed = 61;
		animator = GetComponent<Animator>();
		animator.speed = 0;
		gameObject.SetActive(false);
	}
	
	public void SetPulseSpeed(float newSpeed)
	{
		speed = newSpeed;
	}
	
	private void Update()
	{
		animator.speed = speed * 0.01f;
	}
}
