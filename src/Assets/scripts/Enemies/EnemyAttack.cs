/*
 * A state machine for an enemy that is heavy and not injured: a forward raycast spots a player who
 * keeps the ball. The enemy then walks there through EnemyMovement, triggers an attack that kills
 * the player, and walks back to its start. NONE leads to WALKTOWARDS, then ATTACK, then WALKBACK
 * and back to NONE. The state machine only runs while shouldAttack is set and the enemy is not
 * falling.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{

	public enum AttackState
	{
		NONE,
		WALKTOWARDS,
		ATTACK,
		WALKBACK
	}

	BallBase ball;

	[SerializeField]
	private bool shouldAttack;
	private PlayerController targetObject;
	private Vector3 targetPosition;
	private EnemyMovement movement;
	[SerializeField]
	private EnemyAttack.AttackState currentAttackState;
	/// <summary>
	/// Only the helmet accessors below use this; Update never reads it.
	/// </summary>
	private EnemyAttack.AttackState attackStateBeforeHelmet;
	float counter;
	[SerializeField]
	private LayerMask playerLayers;

	private Vector3 rayDirection;
	[SerializeField]
	private float sightLength;
	/// <summary>
	/// Holds the configured sight so it can be restored after a chase shortens it.
	/// </summary>
	private float sightLengthSaved;
	PlayerController player;
	GameObject playerHolder;
	Animator AttackAnimator;

	/// <summary>
	/// Holds up to five player hits per ray.
	/// </summary>
	private RaycastHit2D[] hit = new RaycastHit2D[5];
	Enemy attachedEnemy;
	PlayerAnimation playerAnimationScript;

	public bool isAttacking
	{
		get;
		private set;
	}

	/// <summary>
	/// Clearing this stops new chases from starting; a chase already running continues.
	/// </summary>
	public bool raycastShouldI
	{
		get;
		set;
	}

	public EnemyAttack.AttackState GetCurrentAttackState()
	{
		return this.currentAttackState;
	}
	// Use this for initialization
	void Start()
	{
		AttackAnimator = transform.FindChild("PlayerHolder").GetComponent<Animator>();
		sightLengthSaved = sightLength;
		attachedEnemy = GetComponent<Enemy>();
		raycastShouldI = true;
		ball = LevelController.instance.ball;
		movement = GetComponent<EnemyMovement>();
	}

	// Update is called once per frame
	void Update()
	{
		if (shouldAttack && !attachedEnemy.IsFalling())
		{
			// The ray points the way the x scale faces, which is the side LookAtBall turns toward.
			if (transform.localScale.x > 0f)
				rayDirection = Vector3.right * sightLength;
			else
				rayDirection = -Vector3.right * sightLength;

			int hitCount = 0;
			// Other enemies keep hitCount at 0, so they only advance a state that is already set.
			if (attachedEnemy.enemyType == EnemyType.HEAVY && !((EnemyHeavy)attachedEnemy).GetIsInjured())
			{
				// The ray starts half a unit above the pivot.
				hitCount = Physics2D.RaycastNonAlloc(new Vector2(this.transform.position.x, this.transform.position.y + 0.5f),
					                                           rayDirection, hit, sightLength, playerLayers);
			}


			for (int i = 0; i < hitCount; i++)
			{
				if(hit[i].transform != null)
				{
					// Scanning stops at the first hit on layer 17 or with no children, because
					// GetChild(0) needs a child.
					if (hit[i].transform.gameObject.layer == 17 || hit[i].transform.childCount == 0) //hitBox1Layer 17
						break;
				
					Transform hitPlayer = hit[i].transform.GetChild(0);

					if (hitPlayer != null)
						player = hitPlayer.GetComponent<PlayerController>();

					playerHolder = hit[i].transform.gameObject;
					playerAnimationScript = player.GetAnimation();
					bool playerIsOnMovingPlatform = false;

					// Only a parent named exactly "MovingPlatform" blocks the chase.
					if (playerHolder.transform.parent != null)
						if (playerHolder.transform.parent.name == "MovingPlatform")
							playerIsOnMovingPlatform = true;
						else
							playerIsOnMovingPlatform = false;
					else
						playerIsOnMovingPlatform = false;
				
					// A chase starts only from NONE, when the player holds the ball and is not
					// falling, and the ball is not DECEPTION.
					if (currentAttackState == EnemyAttack.AttackState.NONE && player != null && player.getKeepingBall()
					    && raycastShouldI && !playerIsOnMovingPlatform && !playerAnimationScript.CheckFalling() && ball.ballType != BallType.DECEPTION)
					{
						targetObject = player;
						targetPosition = hit[i].transform.position;
					
						currentAttackState = EnemyAttack.AttackState.WALKTOWARDS;
						movement.SetMoveState(EnemyMovement.MoveState.MOVETOTARGET);
						movement.targetPosition = targetPosition;
						// Shortened during the chase; WALKBACK restores it from sightLengthSaved.
						sightLength = 1f;
						if (movement.GetPreviousMoveSpeed() != 2)
							movement.SetMoveSpeed(2);
					}
				}
			}

			switch (currentAttackState)
			{
			case EnemyAttack.AttackState.WALKTOWARDS:
				{
					// Distance is measured to where the player was spotted, not to the player's
					// current position.
					if (Vector3.Distance(transform.position, targetPosition) <= 1.1f)
					{
						movement.SetMoveSpeedWithoutSaving(0);
						currentAttackState = EnemyAttack.AttackState.ATTACK;
						isAttacking = true;
					}
					break;
				}
			case EnemyAttack.AttackState.ATTACK:
				{
					// If the player has lost the ball before the attack started, the enemy walks
					// back instead.
					if (player != null && !player.getKeepingBall() && counter == 0f)
					{
						movement.SetMoveSpeedWithoutSaving(1);
						counter = 0f;
						currentAttackState = EnemyAttack.AttackState.WALKBACK;
						movement.targetPosition = movement.GetStartPosition();
						isAttacking = false;
						AttackAnimator.SetBool("attack", false);
						return;
					}

					// counter is 0 only on the first ATTACK frame, so the animation trigger and
					// the heavy camera fire once.
					if (counter == 0f && targetObject != null)
					{
						if (this.GetComponent<EnemyHeavy>() != null && player.getKeepingBall())
						{
							CameraController.instance.SwitchCameraType(CameraController.CameraType.HEAVY);
							Camera.main.GetComponent<HeavyCamera>().StartHeavyCamera(this.GetComponent<EnemyHeavy>());
						}
						AttackAnimator.SetTrigger("attack");
					}

					counter += Time.deltaTime;
					// From 0.3 s until the 4.5 s walk-back, Die runs on each frame. The impact
					// point is shifted along x by the enemy's x scale.
					if (counter >= 0.3f && targetObject != null) {

						targetObject.Die(Vector3.up * 10f, new Vector3(targetObject.transform.position.x - transform.localScale.x , targetObject.transform.position.y, targetObject.transform.position.z));
						movement.SetMoveSpeedWithoutSaving(0);

					}

					if (counter >= 4.5f)
					{
						movement.SetMoveSpeedWithoutSaving(1);
						currentAttackState = EnemyAttack.AttackState.WALKBACK;
						counter = 0f;
						movement.targetPosition = movement.GetStartPosition();
					}
					break;
				}
			case EnemyAttack.AttackState.WALKBACK:
				{
					// Arrival counts when the enemy is within 0.5 of the start or is lined up
					// within 0.5 horizontally.
					if (Vector3.Distance(this.transform.position, movement.targetPosition) < 0.5f || Mathf.Abs(this.transform.position.x - movement.targetPosition.x) < 0.5)
					{
						isAttacking = false;
						movement.SetMoveState(movement.GetPreviousMoveState());
						// Idle enemies start watching the ball again, and a chase that interrupted
						// MOVETOTARGET after IDLE resumes as PATROL.
						if (movement.GetPreviousMoveState() == EnemyMovement.MoveState.IDLE)
							attachedEnemy.lookAtBallEnabled = true;
						if (movement.GetPreviousMoveState() == EnemyMovement.MoveState.MOVETOTARGET &&
						    movement.GetPrePreviousMoveState() == EnemyMovement.MoveState.IDLE)
							movement.SetMoveState(EnemyMovement.MoveState.PATROL);
						movement.SetMoveSpeed(1);
						// The patrol direction is reversed after each return.
						movement.SetMovePatrolDirection(-movement.GetMovePatrolDirection());
						sightLength = sightLengthSaved;
						currentAttackState = EnemyAttack.AttackState.NONE;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Clears only the flag; currentAttackState stays unchanged.
	/// </summary>
	public void AttackAnimationFinished()
	{
		isAttacking = false;
	}

	public void SetCurrentAttackState(EnemyAttack.AttackState newAttackState)
	{
		currentAttackState = newAttackState;
	}

	public void SetAttackStateWithHelmet(EnemyAttack.AttackState newAttackState)
	{
		attackStateBeforeHelmet  = newAttackState;
	}

	public EnemyAttack.AttackState GetAttackStateWithHelmet()
	{
		return attackStateBeforeHelmet;
	}
}
