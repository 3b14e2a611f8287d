/*
 * Heavy Enemy variant that is stunned at one hit point: movement stops, its collider turns into a
 * trigger, and a star effect shows. After injuredTime seconds it recovers to two hit points,
 * restores its saved movement speed and may show the heavy tutorial. While healthy it plays a
 * laugh animation from time to time. It ignores ball collisions while attacking on a ball hit
 * type, and adds achievement progress when it dies.
 */
using UnityEngine;

public class EnemyHeavy : Enemy
{
    [SerializeField]
    private float injuredTime = 5;

    private BoxCollider2D myCollider;

    [SerializeField]
    private GameObject starFX;

    private bool isInjured;
    private float injuredTimer;
    private float laughTimer;

    private bool lookAtBallAtStart;

    public bool GetIsInjured() { return isInjured; }

    protected override void SetEnemyType()
    {
        enemyType = EnemyType.HEAVY;
    }

    private void Start()
    {
        base.Start();
        myCollider = transform.GetComponent<BoxCollider2D>();
        // Remembers whether this enemy started out tracking the ball, for the recovery fallback.
        lookAtBallAtStart = transform.GetComponent<Enemy>().lookAtBallEnabled;
    }

    private void Update()
    {
        if (lookAtBallEnabled)
        {
            LookAtBall();
        }

        // Runs on every frame at one hit point and re-applies speed 0. SetMoveSpeed saves only on
        // change, so previousMoveSpeed keeps the speed from before the stun.
        if (hitPoints == 1)
        {
            EnemyAlmostDeadAction();
        }

        if (isInjured == true)
        {
            starFX.SetActive(true);
            injuredTimer += Time.deltaTime;

            if (injuredTimer >= injuredTime)
            {
                ReeanbleHeavyAlmostDead();
            }
        }

        laughTimer += Time.deltaTime;
        // Random.Range with ints excludes the maximum, so the timer restarts at 0 to 4. After the
        // first laugh at 15 s, the next comes 11 to 15 s later. The timer keeps running while
        // injured, but a laugh only fires once the enemy has recovered.
        if (laughTimer > 15 && isInjured == false)
        {
            animator.SetTrigger("laugh");
            laughTimer = Random.Range(0, 5);
        }
    }

    private void LateUpdate()
    {
        // Counts frames, not seconds.
        if (hitCooldown > 0)
        {
            hitCooldown--;
        }
        if (hitCooldown <= 0 && !canHit)
        {
            canHit = true;
        }
    }

    public override void Die(Vector3 burstVelocity, Vector3 burstPosition)
    {
        base.Die(burstVelocity, burstPosition);
        GameController.UpdateLocalAchievementProgress("fightbullies", 1f);
    }

    protected override void BallCollision(GameObject burstObject)
    {
        if (myHitType == HitType.BALL && myAttack.isAttacking) return;
        base.BallCollision(burstObject);
    }

    private void ReeanbleHeavyAlmostDead()
    {
        var triggeredTut = FindObjectOfType<Tutorial_Heavy>();
        if (triggeredTut != null)
        {
            triggeredTut.ShowTutorial();
        }
        
        isInjured = false;
        injuredTimer = 0;
        hitPoints = 2;

        myCollider.isTrigger = false;
        starFX.SetActive(false);

        // Restores the pre-stun speed if either state is not NONE and the saved speed is nonzero.
        // Otherwise an enemy that started tracking the ball gets speed 1.
        if ((myMovement.GetPreviousMoveState() != EnemyMovement.MoveState.NONE || myMovement.GetMoveState() != EnemyMovement.MoveState.NONE) && myMovement.GetPreviousMoveSpeed() != 0)
        {
            myMovement.SetMoveSpeed(myMovement.GetPreviousMoveSpeed());
        }
        else if (lookAtBallAtStart == true)
        {
            myMovement.SetMoveSpeed(1);
        }

        animator.SetBool("injured", false);
    }

    protected override void EnemyAlmostDeadAction()
    {
        isInjured = true;
        myMovement.SetMoveSpeed(0);
        myCollider.isTrigger = true;
        animator.SetBool("injured", true);
    }
}
