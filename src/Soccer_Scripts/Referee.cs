/*
 * Enemy subtype that watches a short ray ahead of itself and shows cards to players. A ball hit
 * without the destruction power-up gives a yellow card, and the ball is spiked unless it is
 * invincible. Seeing a fellow enemy killed gives a red card, which bans the last player and
 * switches to the referee camera. Card animations freeze its movement, and RefereeAnimation
 * restores the saved move state when they finish. A destruction ball or a stone bursts it, and its
 * death lifts its bans and ends any referee camera sequence.
 */
using UnityEngine;

public class Referee : Enemy {

    [SerializeField]
    private LayerMask enemyLayers;

    private Animator refereeAnimator;

    private EnemyMovement.MoveState lastMoveState;

    /// <summary>
    /// Holds at most five enemies in view; Update refills it every frame and InformEnemyKilled
    /// reads it.
    /// </summary>
    private RaycastHit2D[] hit = new RaycastHit2D[5];

    CameraController cameraSelector;

    protected override void SetEnemyType()
    {
        enemyType = EnemyType.REFEREE;
    }

	// Use this for initialization
	void Start () 
    {
        base.Start();

        refereeAnimator = GetComponentInChildren<Animator>();

        cameraSelector = CameraController.instance;
	}
	
	// Update is called once per frame
	void Update () 
    {

        // hit are all objects hit in the range
        // note that the field hit is used - the methods return values are not used
        for (int i = 0; i < hit.Length; ++i )
        {
            // Cleared first because RaycastNonAlloc writes only as many entries as it hits, which
            // would otherwise leave stale ones.
            hit[i] = default(RaycastHit2D); // clear out all previously hit objects
        }
        // The ray starts 1 unit above the referee and runs 5 units in the facing direction, which
        // comes from the sign of localScale.x.
        Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 1f), transform.localScale.x * transform.right * 5f, hit, 5f, enemyLayers);

        // Looking at the ball pauses while either card is showing, so the referee keeps facing the
        // carded player.
        if (lookAtBallEnabled && !refereeAnimator.GetBool("redCard") && !refereeAnimator.GetBool("yellowCard"))
        {
            LookAtBall();
        }
	}

    /// <summary>
    /// A ban follows only if the dead enemy was among the latest ray hits and no red card is
    /// already showing.
    /// </summary>
    public void InformEnemyKilled(Enemy _enemy)
    {
        for (int i = 0; i < hit.Length; ++i)
        {
            if (hit[i].transform != null)
            {
                Enemy hitEnemy = hit[i].transform.GetComponent<Enemy>();
                if (hitEnemy == _enemy && !refereeAnimator.GetBool("redCard"))
                {
                    BanPlayer();
                }
            }
        }
    }

    public override void Die(Vector3 burstVelocity, Vector3 burstPosition)
    {
        LevelController.instance.RemoveRefereeFromList(this);
        base.Die(burstVelocity, burstPosition);

        LevelController.instance.RemoveRefereeFromList(this);

        // Each living player drops any ban tied to this referee.
        PlayerController[] players = LevelController.instance.GetAllPlayers();
        for ( int i = 0; i < players.Length; ++i )
        {
            if ( players[i] != null )
                players[i].CancelBan(this.gameObject);
        }

        GameController.UpdateLocalAchievementProgress("ownrules", 1);
       

        // If the referee camera is active when the referee dies, it is told to finish its
        // sequence.
        if (CameraController.instance.GetCameraBehaviour<RefereeCamera>().enabled)
        {
            Camera.main.GetComponent<RefereeCamera>().StartEndAction();
        }
    }

    protected override void BallCollision(GameObject _hitObject)
    {
        if (myHitType == HitType.BALL)
        {
            // A destruction ball turns the referee's collider into a trigger while it bursts.
            if (_hitObject.GetComponent<BallBase>().powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
            {
                GetComponent<BoxCollider2D>().isTrigger = true;
                Burst(_hitObject.rigidbody2D.velocity, _hitObject);
            }
            else
            {
                
                // For any other ball hit, the referee faces the last player, freezes and shows a
                // yellow card unless a red one is already up.
                PlayerController lastPlayer = LevelController.instance.lastPlayer;
                TurnToPlayer(lastPlayer);
                SaveMoveState();
                if (!refereeAnimator.GetBool("redCard"))
                {
                    refereeAnimator.SetBool("yellowCard", true);
                }

                // An invincible ball earns only the card; every other ball is spiked.
                if (_hitObject.GetComponent<BallBase>().powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
                {
                    if (!refereeAnimator.GetBool("redCard"))
                    {
                        refereeAnimator.SetBool("yellowCard", true);
                    }
                    return;
                }
                DebugTORDALOR.Log("Spiked Ball!");
                ball.SpikedBall();
            }
        }
        else if (myHitType == HitType.STONE)
        {
            GetComponent<BoxCollider2D>().isTrigger = true;
            Burst(_hitObject.rigidbody2D.velocity, _hitObject);
          }
    }

    private void SaveMoveState()
    {
        // The state before the card is recorded only when no card is showing, so a second card
        // does not overwrite it with NONE.
        if (!refereeAnimator.GetBool("redCard") && !refereeAnimator.GetBool("yellowCard"))
        {
            lastMoveState = myMovement.GetMoveState();
        }
        myMovement.SetMoveState(EnemyMovement.MoveState.NONE);
    }

    public void SetLastMoveState()
    {
        myMovement.SetMoveState(lastMoveState);
    }

    private void BanPlayer()
    {
        DebugTORDALOR.Log("BAN");
        // There is no ban when the first and last player IDs match or when the ball is a deception
        // ball.
        if (LevelController.instance.GetFirstPlayerID() != LevelController.instance.GetLastPlayerID() && ball.ballType != BallType.DECEPTION)
        {
            DebugTORDALOR.Log("really BAN");
            PlayerController lastPlayer = LevelController.instance.lastPlayer;
            cameraSelector.SwitchCameraType(CameraController.CameraType.REFEREE);
            Camera.main.GetComponent<RefereeCamera>().StartRefereeCamera(this, lastPlayer);
                SaveMoveState();
                TurnToPlayer(lastPlayer);
                refereeAnimator.SetBool("redCard", true);
                refereeAnimator.SetBool("yellowCard", false);
                lastPlayer.GetBanned();
        }
    }

    private void TurnToPlayer(PlayerController _player)
    {
        // turn so the referee is looking at the player
        if (_player != null)
        {
            // Faces left with scale x -1 or right with scale x 1; equal x positions keep the
            // current facing.
            if (_player.transform.position.x < transform.position.x)
            {
                if (transform.localScale.x != -1f)
                    transform.localScale = new Vector3(-1f, transform.localScale.y, transform.localScale.z);
            }
            else if (_player.transform.position.x > transform.position.x)
            {
                if (transform.localScale.x != 1f)
                    transform.localScale = new Vector3(1f, transform.localScale.y, transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Passing true makes the referee's box collider a trigger.
    /// </summary>
    protected override void SetShootThroughAble(bool _state)
    {
        gameObject.GetComponent<BoxCollider2D>().isTrigger = _state;
    }
}
