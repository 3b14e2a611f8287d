/*
 * Plays the Animator's idleWave trigger at random intervals of 6 to 10 seconds. It also plays a
 * one-time celebration that first halts the attached Mascot, and passes the end of the falling
 * animation on to that Mascot.
 */
using UnityEngine;

public class MascotAnimationController : MonoBehaviour {
	private float mascotRandomAnimationTimer;
	private Animator animator;
	[SerializeField]
	private Mascot attachedMascot;

	private bool alreadyCelebrating = false;
	
    

	void Start(){
		animator = GetComponent<Animator>();

        ResetMascotAnimationTimer();
	}

    void ResetMascotAnimationTimer()
    {
        mascotRandomAnimationTimer = Random.Range(6.0f, 10.0f);
    }

	void Update(){
        mascotRandomAnimationTimer -= Time.deltaTime;

        if (mascotRandomAnimationTimer <= 0.0f)
        {
            animator.SetTrigger("idleWave");

            ResetMascotAnimationTimer();
        }
	}

    public void Celebrate()
    {
        if (!alreadyCelebrating)
        {
            attachedMascot.StopMovingForCelebration();
            // This is set before the trigger fires and is never cleared here, so one instance
            // celebrates at most once.
            alreadyCelebrating = true;
            animator.SetTrigger("celebrate");
        }
    }
    public void ForwardFallingAnimationFinished(){
		attachedMascot.FallingAnimationFinished();
	}
}
