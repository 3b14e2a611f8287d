/*
 * Runs one enemy's life: each physics step it linecasts downward and either falls under its own
 * growing speed or lands on what it hit, registering with moving or balancing platforms. Update
 * randomizes the provoke animation and turns the enemy toward the ball. Ball and stone contacts go
 * through HandleHit, which sets myHitType and calls BallCollision. BallCollision calls Burst,
 * which lowers hit points and sheds attachments, and then Die, which reports the kill and destroys
 * the object. Start relies on Awake having set myTransform and the animator, and on
 * LevelController.instance.ball existing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Enemy : MonoBehaviour
{
	public delegate void EnemyAction(GameObject gameObject);

	public delegate void EnemyStateAction(bool state);

	/// <summary>
	/// Raised from Die with the dying enemy's GameObject.
	/// </summary>
	public static event EnemyAction OnDeath;

	/// <summary>
	/// Raised once when a fall begins: no ground is found, the enemy is not jumping and it is not
	/// already falling.
	/// </summary>
	public static event EnemyAction OnFall;

	/// <summary>
	/// Raised from Start with requiredForGoal, so listeners learn whether the new enemy counts
	/// toward the goal.
	/// </summary>
	public static event EnemyStateAction OnCreate;

	public bool lookAtBallEnabled
	{
		get
		{
			return lookAtBall;
		}
		set
		{
			lookAtBall = value;
		}
	}

	public EnemyType enemyType
	{
		get;
		protected set;
	}

	public EnemyMovement myMovement
	{
		get { return g_myMovement; }
		private set { g_myMovement = value; }
	}
	private EnemyMovement g_myMovement;
	public EnemyAttack myAttack
	{
		get { return g_myAttack; }
		private set { g_myAttack = value; }
	}
	private EnemyAttack g_myAttack;

	public Animator animator
	{
		get;
		protected set;
	}

	/// <summary>
	/// Set by HandleHit for each contact and read by BallCollision and Burst to pick damage and how
	/// much the hitting object slows down.
	/// </summary>
	protected HitType myHitType = HitType.NONE;

	public bool canFall;
	public bool jumping;
	//how much velocity before enemy is being kicked away
	public float burstThreshold;
	[SerializeField]
	private LayerMask groundLayers;
	[SerializeField]
	private AudioClip hitSound, dieSound;
	[SerializeField]
	private bool lookAtBall = true;

	[Range(1, 10)]
	[SerializeField]
	protected int hitPoints = 1;

	[SerializeField]
	protected bool requiredForGoal = true;

	/// <summary>
	/// Static, so it is shared by all enemies; Die increments it for non-mascot kills. This class
	/// never resets it, and as a byte it wraps after 255.
	/// </summary>
	public static byte enemysKilledOneShot = 0;

	public bool alreadyFalling = false;
	protected float hitCooldown;
	protected bool canHit = true;
	protected BallBase ball;
	protected GameObject hitImpactFX, timePopup;

	protected List<EnemyAttachment> attachments;

	protected Limb[] myLimbs;

	public float FallingSpeed
	{
		get { return fallingSpeed; }
	}

	/// <summary>
	/// Three slots, so the ground linecast records at most three hits.
	/// </summary>
	protected RaycastHit2D[] objectsUnderMe = new RaycastHit2D[3];

	private bool dead;
	private int provokeState;
	/// <summary>
	/// Zero or negative; it is added to y each airborne fixed step and also sets how far the ground
	/// check reaches.
	/// </summary>
	private float fallingSpeed;
	private CCText timePopupText;
	private ArrowIndicator arrowIndicator;
	protected Transform myTransform;
	private Collider2D colliderUnderMe;

	// Update is called once per frame
	void Update()
	{
		// Integer Random.Range excludes the maximum, so the value is 0 to 5.
		animator.SetInteger("provokeState", UnityEngine.Random.Range(0, 6));

		if (lookAtBall)LookAtBall();
	}

	/// <summary>
	/// Repeats the ground check every 0.04 seconds for as long as the coroutine runs.
	/// </summary>
	IEnumerator UpdateCheckForSmthUnderMe()
	{
		while (true)
		{
			CheckForSmthUnderMe();
			yield return new WaitForSeconds(0.04f);
		}
	}

	void CheckForSmthUnderMe()
	{
		// NonAlloc writes only as many slots as it finds, so stale hits must be cleared before
		// FixedUpdate tests slot 0 against a default hit.
		ResetSmthUnderMe();

		// The line is at least 0.05 long, or longer when falling fast: at fallingSpeed -0.2 it
		// reaches 0.2 down, matching the next step's movement.
		Physics2D.LinecastNonAlloc(myTransform.position, myTransform.position + new Vector3(0, Mathf.Min(-0.05f, fallingSpeed), 0), objectsUnderMe, groundLayers);
	}

	void ResetSmthUnderMe()
	{
		for (int i = 0; i < objectsUnderMe.Length; i++)
		{
			objectsUnderMe[i] = new RaycastHit2D();
		}
	}

	void FixedUpdate()
	{
		if (canFall)
		{
			CheckForSmthUnderMe();

			// An empty first slot means nothing is underneath, so the enemy is airborne.
			if (objectsUnderMe[0] == new RaycastHit2D())
			{
				myTransform.Translate(new Vector2(0, fallingSpeed), Space.World);
				// Gravity adds 0.004 per fixed step; after 10 airborne steps fallingSpeed is
				// -0.04.
				fallingSpeed -= (0.05f * 0.08f);

				// Guards OnFall and the falling animation so they fire once per fall; a jumping
				// enemy falls without them.
				if (!alreadyFalling && !jumping)
				{
					OnFall(this.gameObject);

					animator.SetBool("falling", true);
					alreadyFalling = true;
				}
			}
			else
			{
				GameObject movingPlatform = null, balancePlatform = null;
		
				// Checks every hit, so a platform tag is found even when the platform is not the
				// nearest hit.
				for (int i = 0; i < objectsUnderMe.Length; i++)
				{
					if (objectsUnderMe[i] != new RaycastHit2D())
					{
						if (objectsUnderMe[i].transform.CompareTag("MovingPlatform"))
							movingPlatform = objectsUnderMe[i].collider.gameObject;
						else if (objectsUnderMe[i].transform.CompareTag("BalancePlatform"))
							balancePlatform = objectsUnderMe[i].collider.gameObject;
					}
				}

				// The position snaps only when landing from a fall, leaving the pivot 0.05 below
				// the surface top: for a collider centered at y 2 with height 1, y becomes 2.45.
				if(alreadyFalling)
				{
					colliderUnderMe = objectsUnderMe[0].transform.collider2D;

					if(colliderUnderMe != null)
					{
						// Influenceable platforms take their surface height from the child
						// "inflPlatformCollider" instead.
						if(colliderUnderMe.GetComponent<TORDALOR.InfluenceablePlatform>() == null)
						{
							this.myTransform.position = new Vector3(this.myTransform.position.x, colliderUnderMe.bounds.center.y + colliderUnderMe.bounds.size.y / 2 - 0.05f);
						}
						else
						{
							Collider2D childCollider = objectsUnderMe[0].transform.FindChild("inflPlatformCollider").collider2D;

							this.myTransform.position = new Vector3(this.myTransform.position.x, childCollider.bounds.center.y + childCollider.bounds.size.y / 2 - 0.05f);
						}
					}
					else
					{
						DebugTORDALOR.Log("Landing 2");
						// Without a collider, the raw hit point is used.
						this.myTransform.position = objectsUnderMe[0].point;
					}
					animator.SetBool("landing", true);
				}

				jumping = false;
				// Reset on any ground contact so the next fall starts from rest.
				fallingSpeed = 0;

				// A moving platform wins when both platform kinds are underneath.
				if (movingPlatform != null)
					movingPlatform.GetComponent<MovingPlatform>().RegisterGameObjectOnPlatform(this.gameObject);
				else if (balancePlatform != null)
					balancePlatform.GetComponent<BalancingScript>().RegisterGameObjectOnBalancePlatform(this.gameObject);
			}
		}
	}

	void LateUpdate()
	{
		// Counts frames, not seconds: a cooldown of 2 becomes 1, then 0, and canHit returns after
		// the second LateUpdate.
		if (hitCooldown > 0)
			hitCooldown -= 1;

		if (hitCooldown <= 0 && !canHit)
			canHit = true;
	}

	/// <summary>
	/// EnemyAnimation calls this one second after its landing state begins, which allows a new fall
	/// to be reported.
	/// </summary>
	public void FallingAnimationFinished()
	{
		alreadyFalling = false;
		animator.SetBool("landing", false);
	}

	public void SetLandingFalseAfterInjuredLanding()
	{
		// The int cast truncates, so any speed above -1 counts as zero here.
		if ((int)fallingSpeed == 0)
		{
			alreadyFalling = false;
			animator.SetBool("landing", false);
		}
	}

	public bool IsFalling()
	{
		return alreadyFalling;
	}

	public void UpdateArrowStatus(bool disableAll = false)
	{
		// Does nothing when no ArrowIndicator child exists.
		if (arrowIndicator != null)
			arrowIndicator.show = !disableAll;
	}

	protected virtual void EnemyAlmostDeadAction()
	{
		// A trigger lets objects pass through while contacts still reach OnTriggerEnter2D.
		GetComponent<BoxCollider2D>().isTrigger = true;
	}

	protected virtual void SetShootThroughAble(bool _state)
	{
		// An enemy with one hit point keeps a solid collider.
		if (hitPoints > 1)
			gameObject.GetComponent<BoxCollider2D>().isTrigger = _state;
	}

	protected void Awake()
	{
		myTransform = transform;

		arrowIndicator = myTransform.GetComponentInChildren<ArrowIndicator>();

		animator = myTransform.FindChild("PlayerHolder").GetComponent<Animator>();
		// Empty handlers let the events be raised without null checks; each Awake replaces the
		// whole invocation list.
		OnDeath = (gameObject) => { };
		OnCreate = (state) => { };
		OnFall = (gameObject) => { };
	}

	/// <summary>
	/// Subclasses override this; Start calls it first, because later steps branch on enemyType.
	/// </summary>
	protected virtual void SetEnemyType()
	{
		enemyType = EnemyType.NORMAL;
	}

	protected void Start()
	{
		SetEnemyType();
		canFall = true;

		myLimbs = GetComponentsInChildren<Limb>();
		attachments = new List<EnemyAttachment>(GetComponentsInChildren<EnemyAttachment>());

		ball = LevelController.instance.ball;
		myMovement = GetComponent<EnemyMovement>();
		myAttack = GetComponent<EnemyAttack>();

		hitImpactFX = myTransform.FindChild("HitImpactFX").gameObject;

		// Keepers and referees have no TimePopup child. timePopup and timePopupText stay null for
		// them, and BallCollision and Die check the type before using them.
		if (enemyType != EnemyType.KEEPER && enemyType != EnemyType.REFEREE)
		{
			timePopup = myTransform.FindChild("TimePopup").gameObject;
		}

		for (int i = 0; i < myLimbs.Length; i++)
		{
			myLimbs[i].attachedEnemy = this;
		}

		// Removed in Die before the object is destroyed.
		ball.OnEnemyCollidersOff += OnCollidersOff;

		OnCreate(requiredForGoal);

		if (enemyType != EnemyType.KEEPER && enemyType != EnemyType.REFEREE)
		{
			timePopupText = timePopup.transform.FindChild("TimeText").transform.GetComponent<CCText>();
		}
	}

	protected void LookAtBall()
	{
		// Flips the sign of the x scale toward the ball and keeps its size. Mathf.Sign(0) is 1, so
		// a ball straight overhead faces right.
		var newScaleX = Mathf.Sign(LevelController.ballTransform.position.x - myTransform.position.x) * Mathf.Abs(myTransform.localScale.x);

		if (newScaleX != myTransform.localScale.x)
			myTransform.localScale = new Vector3(newScaleX, myTransform.localScale.y, myTransform.localScale.z);
	}

	protected void OnCollisionEnter2D(Collision2D col)
	{
		HandleHit(col.collider);
	}

	protected void OnTriggerEnter2D(Collider2D col)
	{
		HandleHit(col);
	}

	protected void playHitSound()
	{
		Audio.PlaySound(hitSound, 1f);
	}

	protected void playDieSound()
	{
		Audio.PlaySound(dieSound, 0.5f);
	}

	void OnCollidersOff(bool _state)
	{
		SetShootThroughAble(_state);
	}

	/// <summary>
	/// When a TIME ball is in play, the popup text goes up by one, "+3" to "+4" or "+5" to "+6";
	/// other texts stay as they are.
	/// </summary>
	void extraTimeBallTime()
	{

		if (ball.ballType == BallType.TIME)
		{
			if (timePopupText.Text == "+3")
			{
				timePopupText.Text = "+4";
			}
			else if (timePopupText.Text == "+5")
			{
				timePopupText.Text = "+6";
			}
		}
	}

	void HandleHit(Collider2D col)
	{
		// While the cooldown runs, every contact is ignored.
		if (canHit)
		{
			if (col.gameObject.CompareTag("Ball") || col.gameObject.CompareTag("Stone"))
			{
				if (col == null)
					return;

				if (col.rigidbody2D == null)
					return;

				// During a keeper bounce, ball contacts are ignored, but stones still count.
				if (ball.keeperBounce && col.gameObject.CompareTag("Ball"))
					return;

				if (col.gameObject.CompareTag("Ball"))
				{
					myHitType = HitType.BALL;
				}
				else if (col.gameObject.CompareTag("Stone"))
				{
					myHitType = HitType.STONE;
				}
				else
				{
					Debug.LogError("Something hit an enemy that is neither a ball nor a stone");
				}
				if (myHitType == HitType.STONE && enemyType != EnemyType.KEEPER)
				{
					// Keepers do not call the stone's SetValuesForCol.
					col.GetComponent<Stone>().SetValuesForCol();
				}

				BallCollision(col.gameObject);
			}
		}
	}

	protected virtual void BallCollision(GameObject _hitObject)
	{
		canHit = false;
		hitCooldown = 2f;

		// Stones always damage. A ball damages only above burstThreshold: with a threshold of 5
		// and speed 4, only the cooldown is set.
		if (myHitType != HitType.BALL || _hitObject.rigidbody2D.velocity.magnitude > burstThreshold)
		{
			SoccerUtilities.PlayVibration(99);
			hitImpactFX.SetActive(true);

			Burst(_hitObject.rigidbody2D.velocity, _hitObject);

			// Burst has already lowered hitPoints by this point.
			if (hitPoints <= 0)
			{
				if (myHitType == HitType.BALL)
				{
					for (int j = 0; j < LevelController.instance.referees.Count; j++)
						LevelController.instance.referees[j].InformEnemyKilled(this);
				}
				hitImpactFX.GetComponentInChildren<WobbleAndDeactivate>().SetDestroy(true);
				// Unparenting keeps the FX and the popup alive when Die destroys the enemy.
				hitImpactFX.transform.parent = null;

				if (!LevelController.gametimeIsOver && enemyType != EnemyType.KEEPER && enemyType != EnemyType.REFEREE)
				{
					timePopup.SetActive(true);
					timePopup.GetComponent<TimePopup>().enabled = true;
					timePopup.transform.parent = null;
				}

				// After a kill, the ball keeps 70% of its speed and a stone keeps 95%.
				if (myHitType == HitType.BALL)
					_hitObject.rigidbody2D.velocity = _hitObject.rigidbody2D.velocity * 0.7f;
				else if (myHitType == HitType.STONE)
					_hitObject.rigidbody2D.velocity = _hitObject.rigidbody2D.velocity * 0.95f;
			}
		}
	}

	public void Burst(Vector2 burstVelocity, GameObject burstObject)
	{
		if (myHitType == HitType.BALL)
		{
			// The destruction power-up kills in one hit. Keepers are excluded until the kill
			// counter equals the required kills.
			if (ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION && (enemyType != EnemyType.KEEPER || LevelController.instance.GetRequiredKills() == LevelController.instance.GetKillCounter()))
				hitPoints = 0;
			else
				hitPoints--;
		}
		else if (myHitType == HitType.STONE)
		{
			hitPoints = 0;
			// Walks backwards so that RemoveAt does not shift entries not yet visited; stone kills
			// throw every attachment opposite to the burst.
			for (int i = attachments.Count - 1; i >= 0; i--)
			{
				attachments[i].Remove(-burstVelocity);
				attachments.RemoveAt(i);
			}
		}

		if (hitPoints > 0)
		{
			// With exactly one hit point left, EnemyAlmostDeadAction runs.
			if (hitPoints <= 1)
			{
				EnemyAlmostDeadAction();
			}

			// Each hit the enemy survives sheds the first remaining attachment.
			if (attachments.Count > 0)
			{
				attachments[0].Remove(burstVelocity);
				attachments.RemoveAt(0);
			}

			playHitSound();

			animator.SetTrigger("hit");
		}
		else
		{
			// Only ball kills credit a strike to the last player.
			if (myHitType == HitType.BALL && LevelController.instance.lastPlayer != null)
				LevelController.instance.lastPlayer.Strike();

			Die(burstVelocity, burstObject.transform.position);

			playDieSound();
		}
	}

	public virtual void Die(Vector3 burstVelocity, Vector3 burstPosition)
	{
		// The dead flag makes later calls do nothing.
		if (!dead)
		{
			// Deregister from balancing platform
			if (myTransform.parent != null && myTransform.parent.GetComponent<BalancingScript>() != null)
			{
				var platform = myTransform.parent.GetComponent<BalancingScript>();
				platform.UnregisterGameObjectOnBalancePlatform(this.gameObject);
			}

			animator.SetTrigger("dead");
			GetComponent<BoxCollider2D>().enabled = false;

			// Only goal-required enemies add to LevelController's kills.
			if (requiredForGoal)
				LevelController.instance.AddKill(this);

			OnDeath(this.gameObject);

			if (enemyType != EnemyType.KEEPER && enemyType != EnemyType.REFEREE && !LevelController.gametimeIsOver)
			{
				timePopup.SetActive(true);
				extraTimeBallTime();
				timePopup.GetComponent<TimePopup>().enabled = true;
				timePopup.transform.parent = null;

				// Mascots still show the popup but give no achievement progress.
				if (enemyType != EnemyType.MASCOT)
				{
					GameController.UpdateLocalAchievementProgress("99problems", 1);
					enemysKilledOneShot += 1;

					if (enemysKilledOneShot == 5 && myHitType == HitType.BALL)
					{
						GameController.UpdateLocalAchievementProgress("luckystrike", 1);
					}
				}
			}

			for (int i = 0; i < myLimbs.Length; i++)
			{
				// Every limb is detached using the burst velocity and position.
				myLimbs[i].Remove(burstVelocity, burstPosition);
			}

			// Unsubscribed so the ball no longer calls back into this destroyed enemy.
			ball.OnEnemyCollidersOff -= OnCollidersOff;
			dead = true;
			Destroy(gameObject);
		}
	}

	protected enum HitType
	{
		NONE,
		BALL,
		STONE
	}
}
