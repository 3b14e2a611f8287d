using UnityEngine;

public class AnimationTimescale : MonoBehaviour {
	
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		if(animator == null)
			Destroy(this);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Setting speed to the inverse of the time scale keeps the animation at real-time pace.
		// Skipped at zero, where 1 / 0 would give an infinite speed.
		if(Time.timeScale != 0)
			animator.speed = 1.0f / Time.timeScale;
	}
}
