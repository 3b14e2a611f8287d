/*
 * Drives a player's Animator and moves the player's parent transform each frame, based on which
 * animator state is active. Update feeds distance and facing parameters to the Animator and tracks
 * falling from the grandparent's Rigidbody2D velocity. It then dispatches to Run, Jump, Falling or
 * KickGroundState by the current base-layer state hash, or to Celebrating once Celebrate has been
 * called. Other scripts set animator parameters through the public methods. StartMoving must run
 * before any movement happens, because disabled starts true and AbortAnimation or the celebration
 * states set it back.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {

    public Animator animator { get; private set; }

    /// <summary>
    /// These are compared with AnimatorStateInfo.nameHash, which hashes the layer-qualified name,
    /// so each string carries its layer prefix and must match the controller's names exactly.
    /// </summary>
    private static readonly int runState = Animator.StringToHash("Foreground.Run");
    private static readonly int jumpState = Animator.StringToHash("Foreground.Jump");
    private static readonly int fallingState = Animator.StringToHash("Foreground.Falling");
    private static readonly int walkState = Animator.StringToHash("Foreground.Walk");
    private static readonly int kickGroundState = Animator.StringToHash("Foreground.Ground Slide Kick");
    private static readonly int celebrateRunState = Animator.StringToHash("Base.Celebrate Run");
    private static readonly int celebrateJumpState = Animator.StringToHash("Base.Celebrate Jump");
    private static readonly int celebrateSlideStartState = Animator.StringToHash("Base.Celebrate Slide Start");
    private static readonly int celebrateSlideRunState = Animator.StringToHash("Base.Celebrate Slide Run");
    private static readonly int celebrateSlideState = Animator.StringToHash("Base.Celebrate Slide");
    /// <summary>
    /// Compared against AnimatorTransitionInfo.nameHash in Celebrating, so this names a transition
    /// rather than a state.
    /// </summary>
    private static readonly int idleSlideTransition = Animator.StringToHash("Foreground.Celebrate -> Foreground.Celebrate Slide Start");

    /// <summary>
    /// Set by startShoot and cleared only through ResetAnimationDone.
    /// </summary>
    public bool animationDone = false;

    // Are we currently jumping or running?
    private AnimatorStateInfo currentBaseState;
    private Transform ball = null;
    private Transform bottomLevelBorder = null;
    private Transform parentTransform = null;

    private float startXScale;

    /// <summary>
    /// ResetVariables restores both timers to 0.1 s and 0.2 s. jumpTeleportTimer also uses -1 to
    /// mark that the jump snap is armed.
    /// </summary>
    private float jumpTeleportTimer;
    private float runTeleportTimer;
    private float xDistanceToBall;
    private float xDistanceToBallAbs;
    private float yDistanceToBall;
    private float yDistanceToFloor;
    /// <summary>
    /// Celebration variant sent to the Animator's "random" float; a value between 1 and 2 also
    /// raises the celebration speed to 7.
    /// </summary>
    private float rnd;
    private float fallTimer;
    private float slidingResetTimer;
    private float xMoveSpeed;

    /// <summary>
    /// Horizontal sign, +1 or -1, shared by Run, KickGroundState and Celebrating; Celebrate takes
    /// it from the facing and Celebrating flips it at the level edges.
    /// </summary>
    private int direction = 1;

    /// <summary>
    /// Starts true, so no movement runs until StartMoving clears it.
    /// </summary>
    private bool disabled = true;
    private bool celebrate;
    /// <summary>
    /// True from the moment downward speed passes -1 until the fall is ended by the timer fallback
    /// or the animation event.
    /// </summary>
    private bool alreadyFalling;

    /// <summary>
    /// x and y hold the left and right limits, 0 and LevelWidth, used by Celebrating.
    /// </summary>
    private Vector2 levelBoundaries;
    private PlayerController playerController;

    private void Start() {
        
        animator = GetComponent<Animator>();
        // The PlayerController sits on the parent and the Rigidbody2D read in Update one level
        // above that, so this component must live two levels below the physics body.
        playerController = transform.parent.GetComponent<PlayerController>();
        ball = GameObject.FindWithTag("Ball").transform;

        bottomLevelBorder = GameObject.Find("BottomLevelBorder").transform;

        parentTransform = transform.parent;

        disabled = true;

        Init();
    }

    public void Init() {
        // Stored as a magnitude so Run can rebuild the facing as startXScale * direction and Jump
        // and Celebrate can compare against it to tell which way the player faces.
        startXScale = Mathf.Abs(parentTransform.localScale.x);
        ResetVariables();
    }

    /// <summary>
    /// Ends a move: marks the animation done, clears the movement flag, plays a random kick sound
    /// when any are set and re-arms both teleport timers.
    /// </summary>
    public void startShoot() {
        animationDone = true;
        animator.SetBool("startMoving", false);

        if (playerController.kickSounds.Length > 0) {
            Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(playerController.kickSounds), 1, true);
        }
        ResetVariables();
    }

    void Update() {
        // A fall starts when vertical speed drops below -1; while falling, any non-negative speed
        // sets landing every frame.
        if (!alreadyFalling) {
            if (transform.parent.parent.rigidbody2D.velocity.y < -1f) {
                animator.SetBool("landing", false);
                animator.SetBool("falling", true);
                alreadyFalling = true;
                // Grace period before the fallback below may end the fall.
                fallTimer = 1.0f; //start falling animation
            }
        } else {
            if (transform.parent.parent.rigidbody2D.velocity.y >= 0) {
                animator.SetBool("landing", true);
            }
        }

        if (alreadyFalling) {
            if (fallTimer > 0) {
                fallTimer -= Time.deltaTime;
            } else {
                // fix if it gets jammed between foreground and background
                if (transform.parent.parent.rigidbody2D.velocity.y >= -1f) {
                    fallTimer = 0;
                    animator.SetBool("landing", true);
                    ForwardFallingAnimationFinished();
                }
            }
        }

        // Measured from the root position plus the controller's keep offset, so it compares
        // against the held-ball height rather than this transform.
        animator.SetFloat("yDistanceToBall", Mathf.Abs(transform.root.position.y + playerController.BallKeepPositionOffset.y - ball.transform.position.y));

        // Drawn anew every frame; the int overload excludes the upper bound, so the value is 0, 1
        // or 2.
        animator.SetInteger("randomIdle", Random.Range(0, 3));

        // Pause freezes celebration and movement while the parameters above keep updating.
        if (LevelController.CurrentState == LevelState.PAUSE) { return; }

        // Runs before the disabled check because Celebrating itself sets disabled to true.
        if (celebrate) {
            Celebrating();
        }

        if (disabled) { return; }

        currentBaseState = animator.GetCurrentAnimatorStateInfo(0); // 0=base layer
        xDistanceToBall = transform.position.x - ball.position.x;
        xDistanceToBallAbs = Mathf.Abs(xDistanceToBall);
        yDistanceToBall = ball.position.y - transform.position.y;
        yDistanceToFloor = transform.parent.transform.position.y - bottomLevelBorder.position.y;

        animator.SetFloat("xDistanceToBall", xDistanceToBall);
        animator.SetFloat("xDistanceToBallAbs", xDistanceToBallAbs);
        animator.SetFloat("yDistanceToFloor", yDistanceToFloor);
        // True when the ball side and the parent's scale sign agree, for example ball to the right
        // with positive scale or ball to the left with negative scale.
        animator.SetBool("isFacingTheBall", (ball.position.x > parentTransform.position.x) == (parentTransform.localScale.x > 0));

        // Only the base layer is inspected; any state not listed leaves the player where it is.
        if (currentBaseState.nameHash == runState || currentBaseState.nameHash == walkState) {
            Run();
        } else if (currentBaseState.nameHash == jumpState) {
            Jump();
        } else if (currentBaseState.nameHash == fallingState) {
            Falling();
        } else if (currentBaseState.nameHash == kickGroundState) {
            KickGroundState();
        }
    }

    /// <summary>
    /// Moves toward the ball at 3 units per second in the walk state or 7 in the run state, and
    /// turns to face the way it moves.
    /// </summary>
    private void Run() {
        float stoppingThreshold = 0.7f;

        xMoveSpeed = currentBaseState.nameHash == walkState ? 3 : 7;

        direction = ball.position.x < transform.position.x ? -1 : 1;

        // are we at the ball?
        if (xDistanceToBallAbs < stoppingThreshold) { return; }

        // When the ball is 5 or more units away and no touch is held, a catch-up step proportional
        // to the gap is added each frame once the 0.2 s delay runs out. For a gap of 6 and a step
        // of 1/60 s, that is (6 - 1.4) * 1/60 * 60 = 4.6 units, plus the normal step.
        if (xDistanceToBallAbs >= 5 && !InputController.instance.Touching(0)) {
            if (runTeleportTimer > 0) {
                runTeleportTimer -= SoccerUtilities.DT();
            } else {
                parentTransform.position += Vector3.right * direction * (xDistanceToBallAbs - stoppingThreshold * 2) * SoccerUtilities.DT() * 60f;
            }
        }

        parentTransform.position += Vector3.right * direction * SoccerUtilities.DT() * xMoveSpeed;
        // Facing is rebuilt from the stored magnitude each frame so it follows direction.
        parentTransform.localScale = new Vector3(startXScale * direction, parentTransform.localScale.y, parentTransform.localScale.z);
    }

    /// <summary>
    /// Raises the player toward the ball in the jump state and sets "shootDirection" from the last
    /// touch position.
    /// </summary>
    private void Jump() {
        // The snap applies only when the vertical gap is at least 2.5, and the timer counts down
        // only while that holds.
        if (Mathf.Abs(yDistanceToBall) >= 2.5f) {
            if (jumpTeleportTimer > 0) {
                jumpTeleportTimer -= SoccerUtilities.DT();
                if (jumpTeleportTimer <= 0) {
                    // Crossing zero becomes the -1 marker, so the following frames take the snap
                    // branch and the early return below.
                    jumpTeleportTimer = -1f;
                }
            } else if (jumpTeleportTimer == -1f) {
                // When the previous shot direction was -1, the snap stops one unit short of the
                // ball's height.
                float offsetY = animator.GetInteger("shootDirection") == -1 ? 1 : 0;
                parentTransform.position += Vector3.up * (yDistanceToBall - offsetY);
            }
        }

        // Once armed, the snap replaces the gradual rise and the shot-direction update until
        // ResetVariables restores the timer.
        if (jumpTeleportTimer == -1f) return;

        Vector3 tmpTouchPos = InputController.instance.TouchPrevPosition(0);
        // Passing the negated camera z as depth puts the point on the z = 0 plane for a camera
        // looking along +z.
        Vector3 touchPosShot = Camera.main.ScreenToWorldPoint(new Vector3(tmpTouchPos.x, tmpTouchPos.y, -Camera.main.transform.position.z));

        // Rises at 10 units per second, capped at 0.2 per frame; the clamp below also sets z to 0
        // through the two-argument Vector3.
        parentTransform.position += Vector3.up * Mathf.Clamp(SoccerUtilities.DT() * 10, 0, 0.2f);

        // prevent moving yposition over ball
        if (parentTransform.position.y > ball.position.y) { parentTransform.position = new Vector3(parentTransform.position.x, ball.position.y); }

        bool ballLeftOfTouch = ball.position.x < touchPosShot.x;
        bool facingStartDirection = parentTransform.localScale.x == startXScale;
        // Gives 1 when the ball lies on the touch side matching the start facing: with the ball at
        // x 2, the touch at x 5 and the start facing, the result is 1; flipping either side gives
        // -1.
        animator.SetInteger("shootDirection", ballLeftOfTouch == facingStartDirection ? 1 : -1);
    }

    /// <summary>
    /// The slide kick glides on with the speed and direction left by Run, losing 1 unit per second
    /// every second.
    /// </summary>
    private void KickGroundState() {
        xMoveSpeed -= Time.deltaTime;

        parentTransform.position += Vector3.right * direction * SoccerUtilities.DT() * xMoveSpeed;
    }

    private void Falling() {
        // Descends at 10 units per second, capped at 0.2 per frame; the clamp below holds it at
        // the bottom border and sets z to 0.
        parentTransform.position += Vector3.down * Mathf.Clamp(SoccerUtilities.DT() * 10, 0, 0.2f);

        // prevent moving yposition under border
        if (parentTransform.position.y < bottomLevelBorder.position.y) { parentTransform.position = new Vector3(parentTransform.position.x, bottomLevelBorder.position.y); }
    }

    /// <summary>
    /// Moves the player in the celebration states and turns it around when the next step would
    /// leave the open range between levelBoundaries.x and y; turning negates the x scale and sets y
    /// and z scale to 1.
    /// </summary>
    private void Celebrating() {
        if (parentTransform.position.x + direction * xMoveSpeed * SoccerUtilities.DT() > levelBoundaries.x) {
            if (parentTransform.position.x + direction * xMoveSpeed * SoccerUtilities.DT() < levelBoundaries.y) {
                if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateRunState) {
                    parentTransform.position += Vector3.right * direction * SoccerUtilities.DT() * xMoveSpeed;
                    disabled = true;
                } else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateJumpState) {
                    disabled = true;
                } else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideState ||
                    animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideStartState ||
                    animator.GetAnimatorTransitionInfo(0).nameHash == idleSlideTransition) {
                    parentTransform.position += Vector3.right * direction * SoccerUtilities.DT() * xMoveSpeed;
                    disabled = true;

                    // The slide slows by 5 units per second every second, so from 5 it passes zero
                    // after about a second. A step that lands below zero is clamped on the next
                    // frame, which then meets the zero check and restarts at speed 5 with a 1.5 s
                    // reset window.
                    if (xMoveSpeed > 0) {
                        xMoveSpeed -= 5f * Time.deltaTime;
                    } else if (xMoveSpeed < 0) {
                        xMoveSpeed = 0;
                    }

                    if (xMoveSpeed == 0) {
                        animator.SetBool("slideReset", true);
                        slidingResetTimer = 1.5f;
                        xMoveSpeed = 5f;
                    }
                } else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideRunState) {
                    xMoveSpeed = 5f;
                    parentTransform.position += Vector3.right * direction * SoccerUtilities.DT() * xMoveSpeed;

                    // "slideReset" stays true for the 1.5 s set above and is then cleared.
                    slidingResetTimer -= Time.deltaTime;
                    if (slidingResetTimer <= 0) {
                        animator.SetBool("slideReset", false);
                    }
                }
            } else {
                direction *= -1;
                parentTransform.localScale = new Vector3(parentTransform.localScale.x * -1, 1, 1);
            }
        } else {
            direction *= -1;
            parentTransform.localScale = new Vector3(parentTransform.localScale.x * -1, 1, 1);
        }
    }

    /// <summary>
    /// Called from Init and startShoot.
    /// </summary>
    private void ResetVariables() {
        jumpTeleportTimer = 0.1f;
        runTeleportTimer = 0.2f;
    }

    /// <summary>
    /// called by PlayerController (end dragging)
    /// </summary>
    public void StartShooting() {
        animator.SetTrigger("startShooting");
    }

    public void StartMoving() {
        animator.SetBool("startMoving", true);
        // Lets Update reach the movement dispatch again.
        disabled = false;
    }

    public void AbortAnimation() {
        animator.ResetTrigger("startShooting");
        animator.SetBool("startMoving", false);
        // Stops movement dispatch; celebration still runs because it sits before the disabled
        // check.
        disabled = true;
    }

    public void ResetAnimationDone() {
        animationDone = false;
    }

    public void Celebrate() {
        // Only the first call has an effect, since nothing in this class sets celebrate back to
        // false.
        if (!celebrate) {

            // Float range, so any value from 0 up to 5.99 can be drawn.
            rnd = Random.Range(0f, 5.99f);

            // Above a height of 0.5, only 0.5 or 3.5 are used.
            if (transform.position.y > 0.5f) {
                rnd = Random.value < 0.5f ? 0.5f : 3.5f;
            }

            animator.SetFloat("random", rnd);
            animator.SetBool("startCelebrating", true);
            celebrate = true;
            xMoveSpeed = 5f;
            if (rnd > 1f && rnd < 2f) {
                xMoveSpeed = 7f;
            }

            // Moves the way the player currently faces: the start-scale facing gives +1, any other
            // gives -1.
            direction = parentTransform.localScale.x == startXScale ? 1 : -1; // run away from center either left or right
            levelBoundaries = new Vector2(0, LevelController.instance.LevelWidth);
        }
    }

    public void Depression() {
        animator.SetTrigger("startDepression");
    }

    public void PickupFoot() {
        animator.SetBool("pickupFoot", true);
    }

    public void ResetPickupFoot() {
        animator.SetBool("pickupFoot", false);
    }

    public void PickupJump() {
    }

    public void Ban() {
        animator.SetTrigger("ban");
        animator.SetBool("gettingBanned", true);
    }

    public void CancelBan() {
        // The animator is assigned only in Start, so this guards calls made before it.
        if (animator != null) {
            animator.SetBool("ban", false);
            animator.SetTrigger("cancelBan");
        }
    }

    public void Die() {
        // The death burst goes straight up at 12.5 from the controller's position.
        playerController.Die(Vector3.up * 12.5f, (Vector2)playerController.transform.position);
    }

    /// <summary>
    /// callback from animation event
    /// </summary>
    public void ForwardFallingAnimationFinished() {
        // Clearing this lets Update detect the next fall.
        alreadyFalling = false;
    }

    /// <summary>
    /// callback from fisherman script
    /// </summary>
    public bool CheckFalling() {
        return alreadyFalling;
    }

    public void Strike() {
        // The int range excludes 5, so the variant is 1 to 4.
        animator.SetInteger("randomStrike", Random.Range(1, 5));
        animator.SetTrigger("startStrike");
    }
}
