/*
 * While idle, it watches for the base-layer heavy falling-landing state. When that state appears,
 * it clears landing and runs a one-second timer, and afterwards calls
 * Enemy.FallingAnimationFinished.
 */
using UnityEngine;

public class EnemyAnimation : Enemy 
{
	private Animator animator;
	private float fallTimer = 0f;
	public bool animationDone = false;
	private bool useTimer;
	
	private static readonly int fallingLandingState = Animator.StringToHash ("Base Layer.Heavy@FallingLanding");
	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
		useTimer = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (useTimer)
		{
			if (fallTimer > 0)
			{
				fallTimer -= Time.deltaTime;
			}
			else
			{
				fallTimer = 0f;
				useTimer = false;

				FallingAnimationFinished();
			}
		}
		else
		{
			// Only this state's hash starts the timer; other states are ignored.
			if (animator.GetCurrentAnimatorStateInfo(0).nameHash == fallingLandingState) 
			{
				useTimer = true;
				animator.SetBool("landing", false);
				fallTimer = 1f;
			}
		}
	}
}
