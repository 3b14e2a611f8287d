/*
 * Pickup that gives the ball a destruction or invincibility power-up for powerUpDuration seconds
 * when the ball enters its trigger. Afterwards it withdraws the effect and either destroys itself
 * or respawns after powerUpRespawnTime. Collecting it hides the pickup, disables its collider,
 * plays effects and a sound, scales the ball sprite up and raises OnPowerupUsed. Update runs three
 * phases: the active timer, which blinks the ball and HUD sprites in the last five seconds; an
 * early stop when a pickup of the other type replaces this one; and the respawn countdown. Ball
 * flags such as powerupActive and secondPowerupCollected are shared by every pickup.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour 
{

	public delegate void PowerupAction(PowerUpType type);

	/// <summary>
	/// Static, so one event serves every pickup; it is raised with the type of each collected
	/// power-up.
	/// </summary>
	public static event PowerupAction OnPowerupUsed;
	
	public enum PowerUpType
	{
		T_POWERUP_INVINCIBILITY,
		T_POWERUP_DESTRUCTION,
		T_POWERUP_NONE
	};
	
	private BallBase ball;

	public PowerUpType powerUpType;
	
	[SerializeField]
	private float powerUpDuration = 10.0f;

	[SerializeField]
	private AudioClip collectSound;

	private float powerUpActiveTime = 0.0f;
	private float powerUpRemainingTime = 0.0f;

	[SerializeField]
	private float powerUpRespawnTime = 0.0f;
	
	/// <summary>
	/// Counts up toward powerUpRespawnTime while the pickup is hidden.
	/// </summary>
	private float powerUpDeactiveTime = 0.0f;

	/// <summary>
	/// activated covers the running effect and deactivated covers the respawn wait; when both are
	/// false the pickup can be collected.
	/// </summary>
	private bool activated = false;
	private bool deactivated = false;

	private SpriteRenderer[] childrenRenderer;

	[SerializeField]
	private GameObject particleFx;

	[SerializeField]
	private GameObject ballTransformationFx;

	private Animator animator;

	private Sprite normalBallSprite;
	/// <summary>
	/// The ball's power-up sprite is captured once when blinking begins, so it can be restored on
	/// the visible half of each blink.
	/// </summary>
	private Sprite powerupBallSprite;

	GameObject TransformationFX;

	private void Awake()
	{
		// Replaces any existing handlers with an empty one so raising the event never hits a null
		// delegate; every pickup's Awake repeats this.
		OnPowerupUsed = (a) => { };
	}

	// Use this for initialization
	private void Start () 
	{
		ball = LevelController.instance.ball;

		childrenRenderer = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
		// Requires a child named TransformationFX.
		TransformationFX = this.transform.FindChild("TransformationFX").gameObject;
		animator = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (activated)
		{
			powerUpActiveTime += Time.deltaTime;
			powerUpRemainingTime = powerUpDuration - powerUpActiveTime;

			// Blinking: sin(t·20) + 0.5 > 0 holds for about two thirds of each 0.31 s period and
			// shows the power-up sprite; the rest of the period shows the plain ball-type sprite.
			if (powerUpRemainingTime < 5.0f)
			{
				if (powerupBallSprite == null)
				{
					powerupBallSprite = ball.ballSpriteRenderer.sprite;
				}

				if (Mathf.Sin(powerUpRemainingTime * 20.0f) + 0.5f > 0)
				{
					// powerup sprite
					if (powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUpType.T_POWERUP_DESTRUCTION)
					{
						if(LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
						{
							LevelController.instance.HUDAnalogPadInst.SetButtonSprite(1);
						}
						
						ball.ballSpriteRenderer.sprite = powerupBallSprite;
					}
					else if (powerUpType == PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUpType.T_POWERUP_INVINCIBILITY)
					{
						if(LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
						{
							LevelController.instance.HUDAnalogPadInst.SetButtonSprite(2);
						}
						
						ball.ballSpriteRenderer.sprite = powerupBallSprite;
					}
				}
				else
				{
					// Index into ball.ballSprites by ball type: NORMAL 0, TIME 3, DECEPTION 4. The
					// HUD button uses the same index.
					int ballSprite = 0;
					if (ball.ballType == BallType.NORMAL)
					{
						ballSprite = 0;
					}
					else if (ball.ballType == BallType.TIME)
					{
						ballSprite = 3;
					}
					else if (ball.ballType == BallType.DECEPTION)
					{
						ballSprite = 4;
					}

					switch (powerUpType)
					{
					case PowerUpType.T_POWERUP_DESTRUCTION:
						if(ball.powerupType == PowerUpType.T_POWERUP_DESTRUCTION)
						{
							ball.ballSpriteRenderer.sprite = ball.ballSprites[ballSprite];
							
							if(LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
							{
								LevelController.instance.HUDAnalogPadInst.SetButtonSprite(ballSprite);
							}
						}
						break;
					case PowerUpType.T_POWERUP_INVINCIBILITY:
						if(ball.powerupType == PowerUpType.T_POWERUP_INVINCIBILITY)
						{
							ball.ballSpriteRenderer.sprite = ball.ballSprites[ballSprite];
							
							if(LevelController.instance.HUDAnalogPadInst.gameObject.activeInHierarchy)
							{
								LevelController.instance.HUDAnalogPadInst.SetButtonSprite(ballSprite);
							}
						}
						break;
					}
				}
			}

			// On expiry the ball's power-up is cleared only if it is still this pickup's type;
			// then the pickup resets its timers and enters the respawn wait.
			if (powerUpActiveTime >= powerUpDuration)
			{
				switch (powerUpType)
				{
				case PowerUpType.T_POWERUP_DESTRUCTION:
					if(ball.powerupType == PowerUpType.T_POWERUP_DESTRUCTION)
					{
						ball.ChangePowerupType(PowerUpType.T_POWERUP_NONE);
					}
					break;
				case PowerUpType.T_POWERUP_INVINCIBILITY:
					if(ball.powerupType == PowerUpType.T_POWERUP_INVINCIBILITY)
					{
						ball.ChangePowerupType(PowerUpType.T_POWERUP_NONE);
					}
					break;
				}

				ball.powerupActive = false;

				powerupBallSprite = null;

				powerUpRemainingTime = 0.0f;
				powerUpActiveTime = 0.0f;

				activated = false;
				deactivated = true;

				particleFx.SetActive(false);
				TransformationFX.SetActive(false);

				// The first two children are switched back on while their parent is hidden,
				// restoring them for the next collection.
				TransformationFX.transform.GetChild(0).gameObject.SetActive(true);
				TransformationFX.transform.GetChild(1).gameObject.SetActive(true);

				// With no respawn time the pickup is removed here; otherwise the deactivated
				// branch below brings it back.
				if (powerUpRespawnTime == 0.0f)
				{
					Destroy(gameObject);
				}
			}
		}


		// A newer pickup of the other type has been collected. This one stops at once without
		// touching the ball and sets its countdown to the full respawn time, so the branch below
		// shows it again in this same frame.
		if(ball.secondPowerupCollected)
		{
			if(powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUpType.T_POWERUP_INVINCIBILITY
			   || powerUpType == PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUpType.T_POWERUP_DESTRUCTION)
			{ 
				powerUpRemainingTime = 0.0f;
				powerUpActiveTime = 0.0f;
				
				activated = false;
				deactivated = true;
				
				particleFx.SetActive(false);
				TransformationFX.SetActive(false);
				
				TransformationFX.transform.GetChild(0).gameObject.SetActive(true);
				TransformationFX.transform.GetChild(1).gameObject.SetActive(true);
				
				powerUpDeactiveTime = powerUpRespawnTime;
				// Clearing the shared flag lets only one pickup react to each second collection.
				ball.secondPowerupCollected = false;
			}
		}

		if (deactivated)
		{
			powerUpDeactiveTime += Time.deltaTime;
			if ( powerUpDeactiveTime >= powerUpRespawnTime)
			{
				// Respawn: the Reset trigger, the renderers and the collider together make the
				// pickup visible and collectable again.
				powerUpDeactiveTime = 0.0f;
				
				animator.SetTrigger("Reset");
				foreach (SpriteRenderer renderer in childrenRenderer)
				{
					renderer.enabled = true;
				}
				this.collider2D.enabled = true;
								
				deactivated = false;
				activated = false;
			}
		}
	}
	
	protected void OnTriggerEnter2D(Collider2D collider) 
	{
		// Only objects tagged Ball collect the pickup; a matching tutorial in the scene is shown
		// too.
		if (collider.CompareTag("Ball")) 
		{
			switch(powerUpType)
			{
				case PowerUpType.T_POWERUP_INVINCIBILITY:
				{
					var tutorial_5 = FindObjectOfType<Tutorial_5>();
					if(tutorial_5 != null)
					{
						tutorial_5.ShowTutorial();
					}
				}
				break;
				case PowerUpType.T_POWERUP_DESTRUCTION:
				{
					var tutorial_4 = FindObjectOfType<Tutorial_4>();
					if(tutorial_4 != null)
					{
						tutorial_4.ShowTutorial();
					}
				}
				break;
			}

			// Handlers receive the event before the ball's type changes below.
			OnPowerupUsed(powerUpType);
			particleFx.SetActive(true);

			TransformationFX.SetActive(true);
			
			Instantiate(ballTransformationFx);
			ball.transformation = true;
			ball.ballTransformationScale = new Vector3(2.0f, 2.0f, 2.0f);
			ball.ballSpriteRenderer.transform.localScale = ball.ballTransformationScale;

			// Collecting while another power-up runs sets a flag on the ball, so the older pickup
			// shuts itself down in its next Update.
			if (ball.powerupActive)
			{
				ball.secondPowerupCollected = true;
			}
			ball.powerupActive = true;

			animator.SetTrigger("Hide");
			switch(powerUpType)
			{
				case PowerUpType.T_POWERUP_INVINCIBILITY:
					ball.ChangePowerupType(PowerUpType.T_POWERUP_INVINCIBILITY);
				break;
				case PowerUpType.T_POWERUP_DESTRUCTION:
					ball.ChangePowerupType(PowerUpType.T_POWERUP_DESTRUCTION);
				break;
			}
			activated = true;
			// Disabling the collider stops repeated collection until respawn.
			this.collider2D.enabled = false;

			Audio.PlaySound(collectSound, 1.0f, true, 0, false);

			if (HUDPowerUpDisplay.instance != null)
			{
				HUDPowerUpDisplay.instance.Show(powerUpType);
			}
                           
			foreach (SpriteRenderer renderer in childrenRenderer)
			{
				renderer.enabled = false;;
			}
          
		}
	}
}
