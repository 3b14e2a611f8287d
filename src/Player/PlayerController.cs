/*
 * Handles a player's ball possession and death. Touching a "Ball" trigger calls TakeBall, which
 * stops the ball, turns the player toward it and makes this player current in LevelController.
 * While the ball is held, LateUpdate pins it at the mirrored keep offset every frame and turns the
 * player toward the pointer during a drag. ResetAfterShot releases the ball. Die leaves any
 * balancing platform, raises the static OnDeath event, scatters the limbs and destroys the parent
 * object, while the child PlayerAnimation receives the animation calls.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Handlers receive the dying controller's GameObject.
    /// </summary>
    public delegate void PlayerAction(GameObject gameObject);
    public static event PlayerAction OnDeath;
    public int playerId;
    public AudioClip[] kickSounds;
    [SerializeField]
    private Vector3 ballKeepPositionOffset = new Vector3();
    public Vector3 BallKeepPositionOffset{
        get{return ballKeepPositionOffset;}
        private set{ballKeepPositionOffset = value;}
    }
    /// <summary>
    /// Set by TakeBall and cleared by ResetAfterShot; it gates the ball pinning in LateUpdate and
    /// the ball reset in Die.
    /// </summary>
    private bool keepingBall = false;

    private PlayerAnimation playerAnimation = null;
    private GameObject ball = null;
    private BallBase currentBall = null;
    private GameObject hitImpactFX = null;
    private Limb[] myLimbs = null;
    private ArrowIndicator arrowIndicator = null;
    private CameraController cameraSelector = null;
    /// <summary>
    /// When set, the next LateUpdate calls Die with no burst velocity.
    /// </summary>
    public bool die = false;
    private Transform myTransform = null;

    private void Awake() {
        // The empty delegate lets Die raise the event without a null check; because the event is
        // static, each controller's Awake also drops any handlers added before it.
        OnDeath = delegate{};
    }

    private void Start() {
        myTransform = transform;
        arrowIndicator = myTransform.GetComponentInChildren<ArrowIndicator>();
        playerAnimation = myTransform.GetComponentInChildren<PlayerAnimation>();
        currentBall = LevelController.instance.ball;
        // FindChild searches only direct children, so "HitImpactFX" must be one.
        hitImpactFX = myTransform.FindChild("HitImpactFX").gameObject;
        myLimbs = GetComponentsInChildren<Limb>();
        cameraSelector = CameraController.instance;
    }

    /// <returns>The animation.</returns>
    public PlayerAnimation GetAnimation() {
        return playerAnimation;
    }

    public bool getKeepingBall() {
        return keepingBall;
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Ball")) {
            // PickupFoot plays here even if TakeBall's own checks then refuse the ball; on success
            // TakeBall calls it again.
            if (!keepingBall) {
                playerAnimation.PickupFoot();
                TakeBall(col.gameObject);
            }
        }
    }

    public void TakeBall(GameObject m_ball) {
        // Refused while already holding, during a goal, or when the ball is spiked.
        if (!keepingBall && LevelController.CurrentState != LevelState.GOAL && !currentBall.ballIsSpiked) {
            ball = m_ball;

            if (ball != null) {
                // A deception ball carrying the destruction power-up loses its circle collider
                // once caught.
                if (currentBall.ballType == BallType.DECEPTION && currentBall.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION) {
                    ball.GetComponent<CircleCollider2D>().enabled = false;
                }
            }

            // At game over, the ball reference is stored but possession is not taken.
            if (LevelController.CurrentState == LevelState.GAMEOVER) {
                return;
            }

            keepingBall = true;
            // Taking possession resets the shared one-shot kill count.
            Enemy.enemysKilledOneShot = 0;
            if (LevelController.CurrentState != LevelState.WAIT_FOR_SLOWMOTION && LevelController.CurrentState != LevelState.TUTORIAL) {
                LevelController.SetState(LevelState.IDLE);
            }

            // rotate player toward ball
            if (Mathf.Sign(myTransform.position.x - LevelController.ballTransform.position.x) == 1) {
                myTransform.localScale = new Vector3(-1, 1, 1);
            } else {
                myTransform.localScale = new Vector3(1, 1, 1);
            }

            // The ball is stopped before being pinned, so leftover velocity does not carry it away
            // from the keep position.
            ball.rigidbody2D.velocity = Vector2.zero;
            currentBall.keeperBounce = false;
            ChangeBallKeepingPosition();

            playerAnimation.PickupFoot();
            LevelController.instance.SetCurrentPlayer(playerId);
            
            // The gamepad cursor is reset only when possession passes to a different player.
            if (LevelController.instance.lastPlayer != this)
            {
                InputController.ResetGamePadPosition();
            }
        }
    }

    private void LateUpdate() {
        if (die) {
            // Die destroys the parent object, and this component goes with it.
            Die(Vector3.zero, myTransform.position);
        }
        if (keepingBall) {
            // needs updating before GiftManager
            InputController.UpdateGamePadPosition();

            // needs updating for dragging
            if (InputController.instance.TouchDown(0) || InputController.instance.Touching(0) || InputController.useGamepad || InputController.CompareControlState(ControlState.MOUSE_RELATIVE)) {
                // Facing changes only in DRAG while game time remains, but every branch still
                // repins the ball.
                if (LevelController.CurrentState == LevelState.DRAG && LevelInformation.instance.GetCurrentGametime() > 0f) {
                    // change direction where we are throwing the ball
                    if (InputController.useGamepad || InputController.useAnalogPad || InputController.CompareControlState(ControlState.MOUSE_RELATIVE)) {
                        // Relative schemes use the in-game pad cursor and DIRECT uses the touch
                        // point in world space; either way the player faces the pointer's side,
                        // with equal x counting as left.
                        if (InputController.IngamePadPosition.x > myTransform.position.x) {
                            if (myTransform.localScale.x != 1) {
                                myTransform.localScale = new Vector3(1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                        else {
                            if (myTransform.localScale.x != -1) {
                                myTransform.localScale = new Vector3(-1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                    }
                    else if (InputController.CompareControlState(ControlState.DIRECT)) {
                        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > myTransform.position.x) {
                            if (myTransform.localScale.x != 1) {
                                myTransform.localScale = new Vector3(1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        } else {
                            if (myTransform.localScale.x != -1) {
                                myTransform.localScale = new Vector3(-1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                    }

                    // update ball position
                    ChangeBallKeepingPosition(true);
                } else {
                    ChangeBallKeepingPosition(true);
                }                              
            } else {
                ChangeBallKeepingPosition(true);
            }
        }
    }

    /// <summary>
    /// Pins the ball at the player position plus the keep offset: with offset (0.5, 1, 0) and the
    /// player at (3, 0, 0), scale -1 gives (3.5, 1, 0) and any other scale x gives (2.5, 1, 0).
    /// </summary>
    private void ChangeBallKeepingPosition() {
        if (myTransform.localScale.x == -1) {
            currentBall.KeepBallInPosition(true, new Vector3(myTransform.position.x + ballKeepPositionOffset.x, myTransform.position.y + ballKeepPositionOffset.y, myTransform.position.z + ballKeepPositionOffset.z));
        } else {
            currentBall.KeepBallInPosition(true, new Vector3(myTransform.position.x - ballKeepPositionOffset.x, myTransform.position.y + ballKeepPositionOffset.y, myTransform.position.z + ballKeepPositionOffset.z));
        }
    }

    /// <summary>
    /// Same position as above, but it also writes it straight to LevelController.ballTransform.
    /// </summary>
    private void ChangeBallKeepingPosition(bool applyDirectly) {
        Vector3 ballPos;
        if (myTransform.localScale.x == -1) {
            ballPos = new Vector3(myTransform.position.x + ballKeepPositionOffset.x, myTransform.position.y + ballKeepPositionOffset.y, myTransform.position.z + ballKeepPositionOffset.z);
        } else {
            ballPos = new Vector3(myTransform.position.x - ballKeepPositionOffset.x, myTransform.position.y + ballKeepPositionOffset.y, myTransform.position.z + ballKeepPositionOffset.z);
        }
        currentBall.KeepBallInPosition(true, ballPos);
        LevelController.ballTransform.position = ballPos;
    }

    public void ResetAfterShot() {
        // During a goal, the player keeps the ball.
        if (LevelController.CurrentState == LevelState.GOAL) {
            return;
        }

        // -1 marks that no player is current.
        LevelController.instance.SetCurrentPlayer(-1);
        keepingBall = false;
        playerAnimation.ResetPickupFoot();
        // Released at the player position plus the raw offset.
        currentBall.KeepBallInPosition(false, myTransform.position + ballKeepPositionOffset);
    }

    /// <returns>Player's ID.</returns>
    public int GetPlayerId() {
        return playerId;
    }

    /// <param name="newPlayerId">New Player ID.</param>
    public void SetPlayerId (int newPlayerId) {
        playerId = newPlayerId;
    }

    /// <param name="burstVelocity">Burst velocity.</param>
    /// <param name="burstPoint">Burst point.</param>
    public void Die(Vector3 burstVelocity, Vector2 burstPoint)
    {
        // Unregister us from the balance platform, if we're registered.
        if (!myTransform.CompareTag("Player") && myTransform.parent != null && myTransform.parent.GetComponent<BalancingScript>())
        {
            // If we're not the Player, then we're the entire Player game object.
            BalancingScript balancingScript = myTransform.parent.GetComponent<BalancingScript>();
            balancingScript.UnregisterGameObjectOnBalancePlatform(gameObject);
        }
        else if (myTransform.CompareTag("Player") && myTransform.parent.parent != null && myTransform.parent.parent.GetComponent<BalancingScript>())
        {
            BalancingScript balancingScript = myTransform.parent.parent.GetComponent<BalancingScript>();

            // If we're the Player child object, then our parent is a player game object (foreground or background)
            balancingScript.UnregisterGameObjectOnBalancePlatform(myTransform.parent.gameObject);
        }

        // Raised before teardown begins.
        OnDeath(gameObject);
        hitImpactFX.SetActive(true);
        // Detaching the effect keeps it from being destroyed with the parent below.
        hitImpactFX.transform.parent = null;
        // Null entries are skipped, and each remaining limb is sent off with the burst velocity
        // from the burst point.
        for (int i = 0; i < myLimbs.Length; i++) {
            if (myLimbs[i] != null) {
                myLimbs[i].gameObject.layer = 15; // untouchable;
                myLimbs[i].Remove(burstVelocity, burstPoint);
            }
        }
        LevelController.instance.RemovePlayerFromList(playerId);
        // Only the player holding the ball returns it to the level and resets the gamepad cursor.
        if (keepingBall) {
            LevelController.instance.ResetBall();
            InputController.ResetGamePadPosition();
        }
        // Destroying the parent removes the whole player hierarchy, including this component.
        Destroy(myTransform.parent.gameObject);
    }

    public void GetBanned() {
        playerAnimation.Ban();
    }

    /// <param name="_gameObject">The gameObject.</param>
    public void CancelBan(GameObject _gameObject) {
        playerAnimation.CancelBan();
        cameraSelector.GetCameraBehaviour<RefereeCamera>().CancelCameraMovement();
    }

    /// <summary>
    /// Check if player has fallen down
    /// </summary>
    public bool CheckFalling() {
        return playerAnimation.CheckFalling();
    }

    /// <summary>
    /// Strike animation
    /// </summary>
    public void Strike() {
        // The falling check happens when Strike is called; the coroutine then delays the strike by
        // 0.5 s.
        if (!CheckFalling()) {
            StartCoroutine(WaitForEnemyBursted());
        }
    }

    /// <summary>
    /// Hides/Shows off-screen player indicator arrows and lines.
    /// </summary>
    /// <param name="value">If set to <c>true</c> hides the indicator arrows; otherwise, shows them.</param>
    public void UpdateArrowStatus(bool value = false) {
        if (arrowIndicator != null) {
            arrowIndicator.show = !value;
        }
    }

    private IEnumerator WaitForEnemyBursted() {
        yield return new WaitForSeconds(0.5f);
        playerAnimation.Strike();
    }
}
