/*
 * Moves the parent Enemy along a jump arc in FixedUpdate, hands it back to the Enemy's falling
 * logic on the way down, and triggers the landing animation.
 */
using UnityEngine;

public class EnemyJump : MonoBehaviour {

    float yMoveSpeed = 0.0f;
    bool jump = false;

    Enemy attachedEnemy;
    Animator attachedAnimator;

	// Use this for initialization
	void Start () 
    {
        attachedEnemy = transform.parent.GetComponent<Enemy>();
        attachedAnimator = transform.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (jump == true)
        {
            // A landing counts once the Enemy may fall again and reports zero falling speed.
            if (jump == true && attachedEnemy.FallingSpeed == 0.0f && attachedEnemy.canFall == true)
            {
                jump = false;
                attachedAnimator.SetTrigger("jumpLanding");
                return;
            }
            else
            {
                transform.parent.transform.Translate(new Vector2(0.0f, yMoveSpeed));
                // Speed starts at 0.1 and drops by 0.004 per fixed step, so the rise lasts about
                // 25 steps and covers roughly 1.3 units before falling is re-enabled.
                yMoveSpeed = yMoveSpeed - 0.004f;
            }
            if (yMoveSpeed < 0f)
            {
                attachedEnemy.canFall = true;
                attachedEnemy.alreadyFalling = true;
            }
        }
	}

    void Jump()
    {
        yMoveSpeed = 0.1f;
        // canFall stays false during the rise, so the landing check cannot fire on the first
        // steps.
        attachedEnemy.canFall = false;
        attachedEnemy.jumping = true;
        jump = true;
    }
}
