/*
 * Moves an enemy sideways through a small state machine that Update runs every frame: patrol back
 * and forth around its start position, walk toward a target x, jump on a timer, or stand still.
 * The state and speed setters keep history (two earlier states, one earlier speed). A temporary
 * stop, such as the helmet-loss stun started by SetHelmetIsGoneTrue, can therefore later restore
 * what the enemy was doing. Patrol reverses when the distance from start reaches the patrol
 * length, when a line cast ahead hits a blocking layer, or when a child trigger finds no tile
 * ahead. All motion goes through Move, and facing is the sign of localScale.x. Start must run
 * before any setter, because the setters write to the animator it caches from Enemy.
 */
using System;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    /// <summary>
    /// IDLE has the same value as NONE, so the two names behave identically in every comparison and
    /// switch case.
    /// </summary>
    public enum MoveState
    {
        NONE,
        IDLE = NONE,
        PATROL,
        MOVETOTARGET,
        JUMP
    }

    /// <summary>
    /// Start copies this editor-set initial state into previousMoveState, so a later restore has a
    /// baseline.
    /// </summary>
    [SerializeField]
    private MoveState currentMoveState;
    /// <summary>
    /// SetMoveState shifts this two-deep history only when the state really changes.
    /// </summary>
    private MoveState previousMoveState;
    private MoveState prepreviousMoveState;

    /// <summary>
    /// Units per second handed to Move (times direction or facing), also mirrored into the
    /// animator's "moveSpeed" integer.
    /// </summary>
    [SerializeField, Range(0, 2)]
    private int moveSpeed;
    private int previousMoveSpeed;

    /// <summary>
    /// Sign of patrol motion. At 0 the patrol does not move and Turn leaves the facing unchanged.
    /// </summary>
    [Range(-1, 1)]
    private int movePatrolDirection = -1;
    /// <summary>
    /// Starts at 0, so the first Turn with a nonzero direction always sets the facing; after that
    /// the scale is rewritten only when the direction changes.
    /// </summary>
    private int lastMovePatrolDirection;
    /// <summary>
    /// How far from moveStartPosition along x the patrol may go before turning around.
    /// </summary>
    [SerializeField, Range(0, 6)]
    private float movePatrolLength;
    /// <summary>
    /// Distance from the start along x plus 0.1, recomputed while patrolling. On a forced turn it
    /// is replaced by length minus itself: for example length 4 and traveled 1 gives 3.
    /// </summary>
    private float movePatrolLengthTraveled;
    private Vector3 moveStartPosition;
    [SerializeField]
    private GameObject trigger;
    private GameObject triggerinst;
    private bool triggerCreated;
    private CollisionDetectionWithTile triggerDetection;

    [HideInInspector]
    public bool moveToTarget;
    [HideInInspector]
    public Vector3 targetPosition;

    /// <summary>
    /// Jumps per minute, so the grounded wait is 60 / jumpFrequency seconds: 20 gives 3 s. At 0 the
    /// float division gives infinity, and no jump ever fires.
    /// </summary>
    [SerializeField, Range(0f, 60f)]
    private float jumpFrequency;
    private float jumpTimer;
    [SerializeField]
    private LayerMask horizontalCollisionLayers;

    //Helmet
    private bool helmetIsGoneTrue;
    private float nerfTimer;
    /// <summary>
    /// Seconds the helmet-loss stun lasts before Update restores the saved speed and state.
    /// </summary>
    private float nerfTime = 3.2f;

    private Enemy attachedEnemy;
    private EnemyAttack attack;
    private Animator moveAnimator;
    private Transform myTransform;

    /// <summary>
    /// previousMoveSpeed is written only on a real change, so repeating a speed (for example
    /// several SetMoveSpeed(0) calls) keeps the older value to restore.
    /// </summary>
    public void SetMoveSpeed(int newMoveSpeed)
    {
        if (newMoveSpeed != moveSpeed)
        {
            previousMoveSpeed = moveSpeed;
            moveSpeed = newMoveSpeed;
            moveAnimator.SetInteger("moveSpeed", moveSpeed);
        }
    }

    /// <summary>
    /// A temporary override: a later restore to previousMoveSpeed ignores this speed.
    /// </summary>
    public void SetMoveSpeedWithoutSaving(int newMoveSpeed)
    {
        moveSpeed = newMoveSpeed;
        moveAnimator.SetInteger("moveSpeed", moveSpeed);
    }

    public MoveState GetMoveState() { return currentMoveState; }
    /// <summary>
    /// Setting the same state twice leaves the history intact.
    /// </summary>
    public void SetMoveState(MoveState newMoveState)
    {
        if (newMoveState != currentMoveState)
        {
            prepreviousMoveState = previousMoveState;
            previousMoveState = currentMoveState;
            currentMoveState = newMoveState;
        }
    }

    /// <summary>
    /// Replaces the state without shifting history, so GetPreviousMoveState still reports the
    /// earlier state.
    /// </summary>
    public void SetMoveStateWithoutSaving(MoveState newMoveState)
    {
        currentMoveState = newMoveState;
    }

    public void SetMovePatrolDirection(int newMovePatrolDirection) { movePatrolDirection = newMovePatrolDirection; }
    public MoveState GetPreviousMoveState() { return previousMoveState; }
    public MoveState GetPrePreviousMoveState() { return prepreviousMoveState; }
    public int GetPreviousMoveSpeed() { return previousMoveSpeed; }
    public int GetCurrentMoveSpeed() { return moveSpeed; }
    public Vector3 GetStartPosition() { return moveStartPosition; }
    public int GetMovePatrolDirection() { return movePatrolDirection; }

    /// <summary>
    /// Needs an Enemy on the same object, whose animator is reused for every movement parameter.
    /// The spawn position becomes the patrol origin.
    /// </summary>
    private void Start()
    {
        myTransform = transform;
        attachedEnemy = GetComponent<Enemy>();
        moveAnimator = attachedEnemy.animator;
        moveStartPosition = myTransform.position;
        // Seeding the history with the starting speed and state lets the first restore return to
        // them.
        previousMoveSpeed = moveSpeed;

        prepreviousMoveState = previousMoveState;
        previousMoveState = currentMoveState;

        // Only a patrolling enemy pushes its speed to the animator here; other states leave the
        // animator as it is until a setter runs.
        if (currentMoveState == MoveState.PATROL)
        {
            moveAnimator.SetInteger("moveSpeed", moveSpeed);              
        }

        attack = GetComponent<EnemyAttack>();
    }

    private void Update()
    {
        //Nerfen bei Helm wegnehmen
        if (helmetIsGoneTrue)
        {
            nerfTimer += Time.deltaTime;
            if (nerfTimer >= nerfTime)
            {
                helmetIsGoneTrue = false;
                nerfTimer = 0f;
                // When the stun ends, speed and state are restored only if both are meaningful:
                // the saved state is not NONE/IDLE and the saved speed is nonzero. Ray casting is
                // switched back on in every case.
                if (GetPreviousMoveState() != MoveState.NONE && GetPreviousMoveSpeed() != 0)
                {
                    SetMoveSpeed(GetPreviousMoveSpeed());
                    SetMoveState(GetPreviousMoveState());
                    attack.SetCurrentAttackState(attack.GetAttackStateWithHelmet());
                }
                attachedEnemy.myAttack.raycastShouldI = true;
            }
        }

        //Check for horizontal blocks *revert
        if (currentMoveState != MoveState.NONE && currentMoveState != MoveState.JUMP)
        {
            // Casts a vertical segment half a unit to the side the enemy faces, from 0.1 to 1.4
            // above its pivot. At x = 3 with scale.x = -1, the segment runs at x = 2.5. A hit
            // mirrors the traveled distance and reverses the patrol direction.
            if (Physics2D.Linecast((Vector2)(myTransform.position + new Vector3(0.5f * myTransform.localScale.x, 0.1f, 0)), (Vector2)(myTransform.position + new Vector3(0.5f * myTransform.localScale.x, 1.4f, 0)), horizontalCollisionLayers))
            {
                movePatrolLengthTraveled = movePatrolLength - movePatrolLengthTraveled;
                movePatrolDirection = -movePatrolDirection;
            }
        }

        switch (currentMoveState)
        {
            case MoveState.NONE:
                // Halts without saving, so previousMoveSpeed still holds the speed to restore, and
                // lets the Enemy track the ball.
                if (moveSpeed != 0)
                {
                    SetMoveSpeedWithoutSaving(0);
                    attachedEnemy.lookAtBallEnabled = true;
                }
                break;

            //Jump
            case MoveState.JUMP:
                if (moveAnimator.GetBool("provokeActive") == true)
                {
                    moveAnimator.SetBool("provokeActive", false);
                }

                // While falling faster than 0.4 the timer is held at 0. It advances only when the
                // falling speed is exactly 0 and the enemy can fall, so only grounded time counts
                // toward a jump.
                if (attachedEnemy.FallingSpeed < -0.4f)
                {
                    jumpTimer = 0f;
                }
                else if (attachedEnemy.FallingSpeed == 0 && attachedEnemy.canFall)
                {
                    jumpTimer += Time.deltaTime;
                    if (jumpTimer >= (60f / jumpFrequency))
                    {
                        moveAnimator.SetTrigger("jump");
                        jumpTimer = 0f;
                    }
                }
                break;

            case MoveState.MOVETOTARGET:
                MoveToTarget();
                break;

            case MoveState.PATROL:
                // Patrol pauses while falling. A zero speed is bumped to 1 without saving, but
                // only after PatrolMovement has run, so that frame moves by 0.
                if (!attachedEnemy.IsFalling())
                {
                    PatrolMovement();
                    if (moveSpeed == 0)
                    {
                        SetMoveSpeedWithoutSaving(1);
                    }
                }
                break;
        }

        // Any state other than NONE switches off the ball tracking that NONE enables.
        if (currentMoveState != MoveState.NONE && attachedEnemy.lookAtBallEnabled)
        {
            attachedEnemy.lookAtBallEnabled = false;
        }
    }

    private void PatrolMovement()
    {
        if (!triggerCreated)
        {
            // Spawned lazily on the first patrol frame, made a child of the enemy, and told to
            // follow it with offsets 0.5 and 0.05.
            triggerinst = Instantiate(trigger, Vector3.zero, Quaternion.identity) as GameObject;
            MoveWithEnemy tempEnemyScript = triggerinst.transform.GetComponent<MoveWithEnemy>();
            tempEnemyScript.attachedEnemy = myTransform.gameObject;
            tempEnemyScript.xOffset = 0.5f;
            tempEnemyScript.yOffset = 0.05f;
            triggerDetection = triggerinst.GetComponent<CollisionDetectionWithTile>();
            triggerinst.transform.parent = transform;
            triggerCreated = true;
        }

        if (Mathf.Abs(movePatrolLength) > Mathf.Abs(movePatrolLengthTraveled))
        {
            Move(moveSpeed * movePatrolDirection);

            // The +0.1 makes the turn come early. With length 4 and start x 0, reaching x = -3.9
            // gives 4.0, which causes a turn. The patrol therefore swings between about start -
            // 3.9 and start + 3.9. Standing exactly at start x matches neither branch and keeps
            // the old value.
            if (moveStartPosition.x > myTransform.position.x)
            {
                movePatrolLengthTraveled = moveStartPosition.x - myTransform.position.x + 0.1f;
            }
            else if (moveStartPosition.x < myTransform.position.x)
            {
                movePatrolLengthTraveled = myTransform.position.x - moveStartPosition.x + 0.1f;
            }

            // Traveled is reset to 0 so the check above stays true on the next frame, and the step
            // in the new direction moves the enemy back inside the limit at once.
            if (Mathf.Abs(movePatrolLengthTraveled) >= Mathf.Abs(movePatrolLength))
            {
                movePatrolLengthTraveled = 0;
                movePatrolDirection = -movePatrolDirection;
                Move(moveSpeed * movePatrolDirection);
            }
        }
        
        triggerDetection.CheckForTiles();
        // No tile and no border ahead counts as a ledge: the patrol reverses, and the detector's
        // flags are reset so it starts over after the turn.
        if (!triggerDetection.onTile && !triggerDetection.onBorder)
        {
            movePatrolLengthTraveled = movePatrolLength - movePatrolLengthTraveled;
            triggerDetection.onTile = true;
            triggerDetection.withoutCollideTimeCounter = 0;
            movePatrolDirection = -movePatrolDirection;
        }

        Turn();
    }

    /// <summary>
    /// Flips localScale.x to the sign of the direction while keeping its magnitude.
    /// </summary>
    private void Turn()
    {
        if (movePatrolDirection != 0 && movePatrolDirection != lastMovePatrolDirection)
        {
            lastMovePatrolDirection = movePatrolDirection;
            myTransform.localScale = new Vector3(movePatrolDirection * Mathf.Abs(myTransform.localScale.x),
                                                 myTransform.localScale.y,
                                                 myTransform.localScale.z);
        }
    }

    private void MoveToTarget()
    {
        // Mathf.Sign returns 1 for 0, so a target at the same x counts as to the right.
        Vector3 directionScale = new Vector3(Mathf.Sign(targetPosition.x - myTransform.position.x) * Mathf.Abs(myTransform.localScale.x),
                                                   myTransform.localScale.y,
                                                   myTransform.localScale.z);
        if (myTransform.localScale != directionScale)
        {
            myTransform.localScale = directionScale;
        }
        // Speed is multiplied by scale.x itself. With speed 2 and scale 1.5, a target to the left
        // sets the scale to -1.5 and calls Move(-3).
        Move(moveSpeed * myTransform.localScale.x);
    }

    /// <summary>
    /// Speed is units per second; its sign picks the direction along the object's own x axis (the
    /// Translate default is Space.Self).
    /// </summary>
    public void Move(float speed)
    {
        myTransform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
    }

    private bool CheckNormal(Vector2 normal)
    {
        if (normal.y > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the nerfTime countdown that Update checks.
    /// </summary>
    public void SetHelmetIsGoneTrue()
    {
        helmetIsGoneTrue = true;
    }
}
