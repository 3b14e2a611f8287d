/*
 * Drives a 2D physics ball. Start caches the child sprite, fire and trail objects and sets the
 * speed cap. Subclasses then call baseShoot to launch the ball at a target, and Update and
 * FixedUpdate shape each frame of flight. Flight time, ground contact and the speed cap feed a
 * gravity scale that grows as the ball slows or stays in the air longer. Power-up type and ball
 * type together choose the sprite, animator state, HUD button sprite and ignored layer collisions.
 * Burning adds a pulsing tint, and spiking freezes the ball for two seconds of unscaled time
 * before the level controller resets it.
 */
using System;
using UnityEngine;

public class BallBase : MonoBehaviour
{
	private const float minDistance = 0f;

	private const float maxDistance = 7.5f;

	[SerializeField]
	protected AudioClip[] kickSounds;

	[SerializeField]
	protected AudioClip[] kickSoundsMetal;

	[SerializeField]
	protected AudioClip[] kickSoundsSpike;

	[SerializeField]
	protected AudioClip ballSpikePop;

	[SerializeField]
	protected AudioClip ballFireSwoosh;

	[SerializeField]
	private GameObject puffFX;

	public Sprite[] ballSprites;

	/// <summary>
	/// Scales both the launch speed in baseShoot and the speed cap maxSpeed that Start derives.
	/// </summary>
	[Range(0f, 5f), SerializeField]
	protected float shootPower = 1f;

	[SerializeField]
	private LayerMask groundLayers;

	/// <summary>
	/// Refreshed every physics step by the short linecast under the ball in FixedUpdate.
	/// </summary>
	[HideInInspector]
	public bool isGrounded;

	[HideInInspector]
	public bool keeperBounce;

	private float velocityMagnitude;

	/// <summary>
	/// Speed cap for FixedUpdate and the divisor in Update's gravity formula; with shootPower 1 it
	/// is 1 × 12.5 × 1.25 = 15.625.
	/// </summary>
	private float maxSpeed;

	/// <summary>
	/// Applied to velocity every physics step while grounded, so at 0.98 the ball loses 2% of its
	/// speed per step on the ground.
	/// </summary>
	protected float groundFriction = 0.98f;

	protected float magnitudeSoundFactor = 1f;

	private float shootPowerMultiplier;

	[SerializeField]
	private GameObject burningParticles;

	private bool ballBurning;

	private bool ballPulsing;

	private float pulseTimer;

	private GameObject burningParticleSystem;

	private GameObject trailParticleSystem;

	private ParticleSystem ballFire1;

	private ParticleSystem ballFire2;

	private ParticleSystem trailParticle;

	private bool keepBallInPosition;

	private Vector3 ballKeepPosition;

	[HideInInspector]
	public float flyTime;

	/// <summary>
	/// Raised with true when the destruction power-up begins and with false when it ends.
	/// </summary>
	public event BallBase.NotifyCollidersDelegate OnEnemyCollidersOff;

	[HideInInspector]
	public PowerUp.PowerUpType powerupType = PowerUp.PowerUpType.T_POWERUP_NONE;

	[HideInInspector]
	public bool ballIsSpiked;

	/// <summary>
	/// Set to 2 by SpikedBall and counted down in Update with unscaled time.
	/// </summary>
	public float spikedBallTimer;

	[SerializeField]
	private float elasticTime = 0.75f;

	[SerializeField]
	private float elasticForce = 1f;

	public bool powerupActive;

	public bool secondPowerupCollected;

	[HideInInspector]
	public SpriteRenderer ballSpriteRenderer;

	protected Transform ballSprite;

	private Sprite previousBallSprite;

	private BallPulse ballPulse;

	public bool transformation;

	public Vector3 ballTransformationScale;

	private ShootIndicator shootIndicator;

	[SerializeField]
	private AnimationCurve shootPowerCurve;

	private Animator ballAnimator;

	/// <summary>
	/// Sign of vertical velocity, either +1 or -1, because Mathf.Sign returns 1 for zero.
	/// </summary>
	private int yDirectionBall;

	private float elasticCounter;

	private float elasticSpeed;

	private Vector3 elasticVector;

	private Vector3 elasticDir;
	
	/// <summary>
	/// A power-up sprite (index 1 or 2) wins; otherwise index 0, 3 or 4 is picked by ball type, and
	/// any other type falls back to 0.
	/// </summary>
	private Sprite currentBallSprite
	{
		get
		{
			switch (this.powerupType)
			{
				case PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY:
                {
                    return this.ballSprites[1];
				}
				case PowerUp.PowerUpType.T_POWERUP_DESTRUCTION:
                {
                    return this.ballSprites[2];
				}
			}
			int spriteIndex = 0;
			if (this.ballType == BallType.NORMAL)
			{
				spriteIndex = 0;
			}
			else if (this.ballType == BallType.TIME)
			{
				spriteIndex = 3;
			}
			else if (this.ballType == BallType.DECEPTION)
			{
				spriteIndex = 4;
			}
			return this.ballSprites[spriteIndex];
		}
	}

	[HideInInspector]
	public BallType ballType { get; private set; }

	/// <summary>
	/// Sets sprite and animator only for TIME and DECEPTION; NORMAL keeps the current sprite. It
	/// needs the renderer and animator, which are only cached in Start.
	/// </summary>
	public void SetBallType(BallType newType)
	{
		this.ballType = newType;
		if (this.ballType == BallType.TIME)
		{
			this.ballSpriteRenderer.sprite = this.ballSprites[3];
			this.ballAnimator.SetInteger("ballType", 3);
		}
		else if (this.ballType == BallType.DECEPTION)
		{
			this.ballSpriteRenderer.sprite = this.ballSprites[4];
			this.ballAnimator.SetInteger("ballType", 4);
		}
	}

	protected void Start()
	{
		this.shootPowerMultiplier = 12.5f;
		// Launch speed is curve × shootPower × 12.5, so the cap lets through shots whose curve
		// value is at most 1.25 without clipping them.
		this.maxSpeed = this.shootPower * this.shootPowerMultiplier * 1.25f;
		this.elasticCounter = this.elasticTime;
		// These child names must exist under the ball, or the chained component and gameObject
		// lookups throw.
		this.ballSprite = base.transform.FindChild("BallSprite");
		this.ballSpriteRenderer = this.ballSprite.GetComponent<SpriteRenderer>();
		this.ballPulse = base.gameObject.GetComponentInChildren<BallPulse>();
		this.shootIndicator = GameObject.FindGameObjectWithTag("ShootIndicator").GetComponent<ShootIndicator>();
		this.ballAnimator = this.ballSpriteRenderer.GetComponent<Animator>();
		this.burningParticleSystem = base.transform.FindChild("BallFire").gameObject;
		this.trailParticleSystem = base.transform.FindChild("Trail").gameObject;
		this.ballFire1 = this.burningParticleSystem.transform.FindChild("BallFire1").GetComponent<ParticleSystem>();
		this.ballFire2 = this.burningParticleSystem.transform.FindChild("BallFire2").GetComponent<ParticleSystem>();
		this.trailParticle = this.trailParticleSystem.transform.FindChild("Particle System").GetComponent<ParticleSystem>();
		// Assigning a no-op handler means ChangePowerupType can raise the event without a null
		// check; this replaces any handler added before Start.
		this.OnEnemyCollidersOff = delegate (bool a)
		{
			return;
		};
	}
	
	/// <summary>
	/// Picks a kick sound for the power-up and adds a swoosh if burning. It then sets velocity
	/// straight toward the target at speed shootPowerCurve(strength) × shootPower × 12.5; a curve
	/// value of 0.8 with shootPower 1 gives 10 units per second. The z of the target is dropped.
	/// </summary>
	protected void baseShoot(Vector3 ShootTargetPosition)
	{
		switch (this.powerupType)
		{
			case PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY:
            {
                Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(this.kickSoundsMetal), 1f, true, 0, false);
				break;
			}
			case PowerUp.PowerUpType.T_POWERUP_DESTRUCTION:
            {
                Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(this.kickSoundsSpike), 1f, true, 0, false);
				break;
			}
			default:
            {
				Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(this.kickSounds), 1f, true, 0, false);
				break;
			}
		}
		if (this.ballBurning)
		{
			Audio.PlaySound(this.ballFireSwoosh, 1f, true, 0, false);
		}
		Vector2 target = ShootTargetPosition;
		Vector2 position = base.transform.position;
		SoccerUtilities.PlayVibration(93);
        float strength = this.shootIndicator.GetIndicatorStrength();
		base.rigidbody2D.velocity = (target - position).normalized * (this.shootPowerCurve.Evaluate(strength) * (this.shootPower * this.shootPowerMultiplier));
		// Stored at once, because Update only updates it after 0.1 seconds of flight.
		this.yDirectionBall = (int)Mathf.Sign(base.rigidbody2D.velocity.y);
	}

	/// <summary>
	/// When activated, the ball is frozen and snapped at once, and Update repeats that freeze every
	/// frame until this is called with false; deactivating leaves position and velocity as they
	/// are.
	/// </summary>
	public void KeepBallInPosition(bool activated, Vector3 ballKeepPosition)
	{
		if (activated)
		{
			this.ballKeepPosition = ballKeepPosition;
			this.flyTime = 0f;
			base.rigidbody2D.velocity = Vector2.zero;
			base.rigidbody2D.angularVelocity = 0f;
			base.transform.position = ballKeepPosition;
		}
		this.keepBallInPosition = activated;
	}

	public int GetYDirection()
	{
		return this.yDirectionBall;
	}

	/// <summary>
	/// True shows the trail, and the fire only if the ball is burning; false hides both. The
	/// affected systems are cleared so old particles do not reappear.
	/// </summary>
	public void SetParticleSystems(bool value)
	{
		if (this.ballBurning && value)
		{
			this.burningParticleSystem.SetActive(true);
			this.ballFire1.Clear();
			this.ballFire2.Clear();
		}
		if (!value)
		{
			this.burningParticleSystem.SetActive(false);
			this.ballFire1.Clear();
			this.ballFire2.Clear();
		}
		this.trailParticleSystem.SetActive(value);
		this.trailParticle.Clear();
	}
	
	private void Update()
	{
		if (LevelController.instance.CompareCurrentState(LevelState.PAUSE))
		{
			return;
		}
		if (this.keepBallInPosition)
		{
			this.flyTime = 0f;
			base.rigidbody2D.velocity = Vector2.zero;
			base.rigidbody2D.angularVelocity = 0f;
			base.transform.position = this.ballKeepPosition;
		}
		else
		{
			this.flyTime += Time.deltaTime;
		}
		if (this.ballPulsing)
		{
			if (LevelController.CurrentState != LevelState.PAUSE && IngameMenuController.instance != null && !IngameMenuController.instance.GetExtraTimePanel().activeInHierarchy)
			{
				// Dividing by timeScale keeps the pulse rate constant in real time during slow
				// motion; 6 radians per second gives a period of about 1.05 seconds.
				this.pulseTimer += Time.deltaTime / Time.timeScale * 6f;
			}
			// Green swings between (−1 + 1.25) × 0.5 = 0.125 and 1.125, and blue stays at three
			// quarters of green, so the tint moves between deep red and near white.
			this.ballSpriteRenderer.color = new Color(1f, (Mathf.Sin(this.pulseTimer) + 1.25f) * 0.5f, 0.75f * (Mathf.Sin(this.pulseTimer) + 1.25f) * 0.5f, 1f);
			if (LevelController.CurrentState == LevelState.GAMEOVER)
			{
				this.DisableBallPulsing();
			}
		}
		if (this.ballIsSpiked)
		{
			// Kinematic keeps physics from moving the spiked ball, and the game-time stop flag is
			// set again every frame it stays spiked.
			base.rigidbody2D.isKinematic = true;
			this.spikedBallTimer -= Time.deltaTime / Time.timeScale;
            LevelInformation.instance.stopedGameTime = true;
            // The sprite spins at 60 degrees per second while the body's rotation is locked.
            this.ballSprite.localEulerAngles += new Vector3(0f, 0f, 60f * Time.deltaTime);
			if (this.spikedBallTimer <= 0f)
			{
				this.ResetSpikedBall();
				LevelController.instance.ResetBall();
			}
		}
		if (this.powerupType == PowerUp.PowerUpType.T_POWERUP_NONE)
		{
			// With no power-up, the sprite stays upright whatever the body rotation is.
			this.ballSprite.rotation = Quaternion.identity;
		}
		this.ElasticEffect();
		if (this.transformation)
		{
			this.TransformationEffect();
		}
		// Gravity is 1 − speed/maxSpeed + flyTime/5, clamped to 0.5–1.3. At the 15.625 cap just
		// after a shot this gives 0, clamped to 0.5. After 2 seconds at 7.8 it gives 1 − 0.5 + 0.4
		// = 0.9.
		base.rigidbody2D.gravityScale = Mathf.Clamp(1f - base.rigidbody2D.velocity.magnitude / this.maxSpeed + this.flyTime / 5f, 0.5f, 1.3f);
		if (this.flyTime > 0.1f)
		{
			this.yDirectionBall = (int)Mathf.Sign(base.rigidbody2D.velocity.y);
		}
	}

	/// <summary>
	/// Undoes SpikedBall. It restores physics and rotation, recomputes the sprite from power-up and
	/// ball type, returns the animator to its default state and disables it. Pulsing resumes if the
	/// ball is still burning.
	/// </summary>
	public void ResetSpikedBall()
	{
		base.rigidbody2D.isKinematic = false;
		base.rigidbody2D.fixedAngle = false;
		this.ballSpriteRenderer.sprite = this.currentBallSprite;
        this.ballSpriteRenderer.sortingLayerName = "Ball";
		this.ballAnimator.Play("Ball@Default");
		this.ballAnimator.enabled = false;
        LevelInformation.instance.stopedGameTime = false;
		this.ballIsSpiked = false;
		if (this.ballBurning)
		{
			this.EnableBallPulsing();
		}
	}

	private void TransformationEffect()
	{
		// Vector3 inequality in Unity is approximate, so the lerp eventually counts as equal and
		// the transformation flag clears.
		if (this.ballSpriteRenderer.transform.localScale != base.transform.localScale)
		{
			this.ballSpriteRenderer.transform.localScale = Vector3.Lerp(this.ballSpriteRenderer.transform.localScale, base.transform.localScale, 5f * Time.deltaTime);
		}
		else
		{
			this.transformation = false;
		}
	}

	private void ElasticEffect()
	{
		// Each frame adds sin(counter × elasticSpeed) × 0.02 along elasticDir to a working scale.
		// The sprite is then slerped from that scale toward the root scale by counter/elasticTime,
		// so the wobble dies out by the end.
		if (this.elasticCounter < this.elasticTime)
		{
			this.elasticCounter += Time.deltaTime;
			float num = Mathf.Sin(this.elasticCounter * this.elasticSpeed) * 0.02f;
			this.elasticVector += this.elasticDir * num;
            this.ballSpriteRenderer.transform.localScale = Vector3.Slerp(this.elasticVector, base.transform.localScale, Mathf.Clamp(this.elasticCounter / this.elasticTime, 0f, 1f));
			if (this.elasticCounter >= this.elasticTime)
			{
				// Clamping stops the effect; it stays idle until the next hard collision sets the
				// counter to zero.
				this.elasticCounter = this.elasticTime;
			}
		}
	}

	private void FixedUpdate()
	{
		// Casts a 0.001-unit segment 0.3 below the centre, so only surfaces at that depth count as
		// ground.
		this.isGrounded = Physics2D.Linecast(base.transform.position + new Vector3(0f, -0.3f, 0f), base.transform.position + new Vector3(0f, -0.301f, 0f), this.groundLayers);
		if (this.isGrounded)
		{
			base.rigidbody2D.velocity *= this.groundFriction;
		}
		if (base.rigidbody2D.velocity.magnitude > this.maxSpeed)
		{
			base.rigidbody2D.velocity = base.rigidbody2D.velocity.normalized * this.maxSpeed;
		}
		this.velocityMagnitude = base.rigidbody2D.velocity.magnitude;
	}

	protected void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.contacts.Length == 0)
		{
			return;
		}
		// This equals the angle between velocity and the contact normal. Below 45 degrees the ball
		// is moving roughly along the normal, as after a head-on bounce.
		float angle  = 180f - Vector2.Angle(base.rigidbody2D.velocity, -collision.contacts[0].normal);
		if (angle < 45f)
		{
			if (collision.relativeVelocity.magnitude > 10f)
			{
				this.elasticCounter = 0f;
				this.elasticVector = base.transform.localScale;
				// The wobble frequency grows with speed: at speed 12 it is 60 radians per second.
				this.elasticSpeed = base.rigidbody2D.velocity.magnitude * 5f;
				this.elasticDir = base.transform.forward;
			}
		}
		// Enemy impacts and impacts at relative speed 5 or less do not vibrate.
		if (!collision.gameObject.CompareTag("Enemy") && collision.relativeVelocity.magnitude > 5f)
		{
			SoccerUtilities.PlayVibration(97);
		}
	}

	public float GetVelocityMagnitude()
	{
		return this.velocityMagnitude;
	}

	public void ChangePowerupType(PowerUp.PowerUpType newPoweupType)
	{
		// Checked before powerupType changes, so listeners hear about the destruction power-up
		// ending only when moving to a different type.
		if (this.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION && newPoweupType != PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
		{
			this.OnEnemyCollidersOff(false);
		}
		this.powerupType = newPoweupType;
		// All three layer pairs are re-enabled first, so an ignore from the previous power-up
		// never carries over; the switch below turns back on only what the new type needs.
		Physics2D.IgnoreLayerCollision(8, 11, false);
		Physics2D.IgnoreLayerCollision(8, 17, false);
		Physics2D.IgnoreLayerCollision(8, 18, false);
		switch (this.powerupType)
		{
			case PowerUp.PowerUpType.T_POWERUP_NONE:
                {
                    int spriteIndex = 0;
                    if (this.ballType == BallType.NORMAL)
                    {
                        spriteIndex = 0;
                    }
                    else if (this.ballType == BallType.TIME)
                    {
                        spriteIndex = 3;
                    }
                    else if (this.ballType == BallType.DECEPTION)
                    {
                        spriteIndex = 4;
                    }
                    this.ballSpriteRenderer.sprite = this.ballSprites[spriteIndex];
                    // For NONE the animator integer and HUD sprite take the same index as the ball
                    // sprite.
                    this.ballAnimator.SetInteger("ballType", spriteIndex);
				    if (LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
				    {
                        LevelController.instance.HUDAnalogPadInst.SetButtonSprite(spriteIndex);
				    }
					this.ballSpriteRenderer.color = new Color(this.ballSpriteRenderer.color.r, this.ballSpriteRenderer.color.g, this.ballSpriteRenderer.color.b, 1f);
				    break;
                }
            case PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY:
			{
				this.ballSpriteRenderer.sprite = this.ballSprites[1];
				this.ballSpriteRenderer.color = new Color(this.ballSpriteRenderer.color.r, this.ballSpriteRenderer.color.g, this.ballSpriteRenderer.color.b, 1f);
				if (LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
				{
					LevelController.instance.HUDAnalogPadInst.SetButtonSprite(2);
				}
				Physics2D.IgnoreLayerCollision(8, 18, true);
				// Invincibility uses sprite 1 but animator value and HUD sprite 2; destruction
				// uses sprite 2 with value 1.
				this.ballAnimator.SetInteger("ballType", 2);
				break;
			}
			case PowerUp.PowerUpType.T_POWERUP_DESTRUCTION:
			{
				this.ballSpriteRenderer.sprite = this.ballSprites[2];
				this.ballSpriteRenderer.color = new Color(this.ballSpriteRenderer.color.r, this.ballSpriteRenderer.color.g, this.ballSpriteRenderer.color.b, 1f);
                this.ballAnimator.SetInteger("ballType", 1);
				if (LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
				{
					LevelController.instance.HUDAnalogPadInst.SetButtonSprite(1);
				}
				this.OnEnemyCollidersOff(true);
				break;
			}
		}
	}

	/// <summary>
	/// Sets burning permanently; DisableBallPulsing stops the visuals but does not clear this flag.
	/// </summary>
	public void SetBallBurning()
	{
		this.ballBurning = true;
		this.EnableBallPulsing();
	}

	public bool GetBallBurning()
	{
		return this.ballBurning;
	}

	private void EnableBallPulsing()
	{
		this.ballPulse.gameObject.SetActive(true);
		this.ballPulsing = true;
		this.burningParticles.SetActive(true);
	}

	public void DisableBallPulsing()
	{
		this.ballPulsing = false;
		this.burningParticles.SetActive(false);
		this.ballPulse.gameObject.SetActive(false);
		this.ballSpriteRenderer.color = Color.white;
	}

	/// <summary>
	/// Has no effect without a power-up. It stops pulsing, shows the puff, triggers the spiked
	/// animation, moves the sprite to the foreground and locks rotation. Update then runs the
	/// 2-second countdown and calls ResetSpikedBall.
	/// </summary>
	public void SpikedBall()
	{
		if (this.powerupType == PowerUp.PowerUpType.T_POWERUP_NONE)
		{
			return;
		}
		if (this.ballBurning)
		{
			this.DisableBallPulsing();
		}
		this.previousBallSprite = this.ballSpriteRenderer.sprite;
		this.BallFX();
        this.ballAnimator.enabled = true;
		this.ballAnimator.SetTrigger("isSpiked");
		this.ballSpriteRenderer.sortingLayerName = "Foreground";
		this.spikedBallTimer = 2f;
		this.ballIsSpiked = true;
		base.transform.rotation = Quaternion.identity;
        base.rigidbody2D.fixedAngle = true;
        Audio.PlaySound(this.ballSpikePop, 1f, true, 0, false);
	}

	/// <summary>
	/// Empty here; subclasses override it and call baseShoot.
	/// </summary>
	public virtual void Shoot(Vector3 ShootTargetPosition)
	{
	}

	public void BallFX()
	{
		UnityEngine.Object.Instantiate(this.puffFX, base.transform.position, base.transform.rotation);
	}
	
	public delegate void NotifyCollidersDelegate(bool _state);
}
