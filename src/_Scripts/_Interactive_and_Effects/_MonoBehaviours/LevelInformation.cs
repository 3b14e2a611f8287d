using UnityEngine;


/// <summary>
/// This is a per-level timer and cup evaluator, reached through the static instance.
/// </summary>
public class LevelInformation : MonoBehaviour
{
	public static LevelInformation instance;			// our instance of this script

	string levelIDString;								// unparsed string of the LevelID

	float timer;										// timer

	int minutes;										// minutes of the timer
	int seconds;										// seconds of the timer

	float gameTime;										// remaining gametime
	int pastTime;										// past time in seconds

	int maxTime;

	int cup1Time;
	int cup2Time;
	int cup3Time;

	bool extraTimeCreated = false;						// is extratime already created, to stop it from appearing multiple times?
	public bool stopedGameTime;
	bool gameOverCreated = false;						// is gameover bubble created, to stop it from appearing multiple times?

	HUDScore HUDScoreInst;								// HUDScore
	CountdownSound countdownSound;						// playing sound when countdown almost over

	bool killedBall = false;

	public int levelID { get; private set; }			// levelID
	
	
	public int GetGametimeMinutes()
	{
		return minutes;
	}
	
	public int GetGametimeSeconds()
	{
		return seconds;
	}
	
	public void SetExtraTimeCreated(bool value)
	{
		extraTimeCreated = value;
	}
	
	public void SetGameTime(float newTime)
	{
		gameTime = newTime;
		countdownSound.Reset(gameTime);
	}

	/// <summary>
	/// called at beginning (first step)
	/// </summary>
	void Awake()
	{
		// The static slot holds whichever instance woke last.
		instance = this;
	}

	/// <summary>
	/// called at beginning
	/// </summary>
	void Start()
	{
		gameTime = LevelController.instance.MaxPlayTime;

		// maxTime is the rounded starting time in whole seconds, and the past-time getters count
		// down from it.
		maxTime = Mathf.RoundToInt (gameTime);

		cup1Time = LevelController.instance.Cup1Time;
		cup2Time = LevelController.instance.Cup2Time;
		cup3Time = LevelController.instance.Cup3Time;

		HUDScoreInst = GameObject.Find("PanelHUDScore").GetComponent<HUDScore>();

		// This already takes one frame's delta off gameTime and fills minutes and seconds.
		CalcCurrentGameTime();		

		// SetGameTime and AddToGameTime use countdownSound, so they need Start to have run first.
		countdownSound = FindObjectOfType<CountdownSound>();
	}

	/// <summary>
	/// called every frame
	/// </summary>
	void Update()
	{
		// The clock only runs while time is left, nothing has stopped it, the game has started,
		// and the state is not INVISIBLE, PAUSE or GOAL.
		if(gameTime > 0.000f && !stopedGameTime && LevelController.instance.GameStarted && LevelController.CurrentState != LevelState.INVISIBLE && LevelController.CurrentState != LevelState.PAUSE && LevelController.CurrentState != LevelState.GOAL)
		{
			CalcCurrentGameTime();
		}

		if(!gameOverCreated)
		{
			// CalcCurrentGameTime sets gameTime to exactly 0 when it runs out, so this comparison
			// can hold.
			if(extraTimeCreated && gameTime == 0.000f)
			{
				if(ExtraTimeController.userHasNotBoughtExtratime)
				{
					if(IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.EXTRATIME)
					{
						// Game over is marked only once the extra time menu has closed without a
						// purchase; the ball is disabled only once.
						gameOverCreated = true;
						if(!killedBall)
						{
							LevelController.instance.ball.BallFX();
							LevelController.instance.ball.DisableBallPulsing();
							LevelController.instance.ball.gameObject.SetActive(false);
							killedBall = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// calculates the current gametime
	/// </summary>
	void CalcCurrentGameTime()
	{
		// calculate the right time
		gameTime -= Time.deltaTime;	

		// calculate minutes and seconds
		minutes = Mathf.RoundToInt(gameTime) / 60;
		// Both values come from the rounded time; for example, 89.6 s becomes 90, which is 1:30.
		seconds = Mathf.RoundToInt(gameTime) % 60;

		// if time is over, set gametime to 0
		if(gameTime <= 0)
		{
			gameTime = 0;

			// show up the extra time bubble
			IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.EXTRATIME);
			
			// extra time has been created
			extraTimeCreated = true;
		}
	}

	/// <summary>
	/// Adds time or removes time from currentGameTime
	/// </summary>
	public void AddToGameTime(int additionalTime)
	{
		if(!LevelController.gametimeIsOver)
		{
			// Rounding up first keeps the shown seconds whole; for example, 12.3 plus 5 gives 18.
			gameTime = Mathf.Ceil(gameTime);
			gameTime += additionalTime;

			if(gameTime < 0)
			{
				gameTime = 0;
			}

			if (additionalTime > 0) 
			{
				HUDScoreInst.greenWobble = true;
				HUDScoreInst.TimeWobble ();
			} 
			else 
			{
				HUDScoreInst.greenWobble = false;
				HUDScoreInst.TimeWobble ();
			}

			countdownSound.Reset(gameTime);
			// This also takes one frame's delta off and, if the sum reached zero, opens the extra
			// time menu.
			CalcCurrentGameTime();
		}
	}

	/// <summary>
	/// Gets the current cups acording to the collected cup and time points
	/// </summary>
	/// <returns>The current cups.</returns>
	public int GetCurrentCups()
	{
		// The highest tier is checked first, and the first threshold met wins; for example, 29.6
		// rounds to 30 and meets a cup3Time of 30.
		if(Mathf.Round(gameTime) >= cup3Time)
		{
			return 3;
		}

		if(Mathf.Round(gameTime) >= cup2Time)
		{
			return 2;
		}

		if(Mathf.Round(gameTime) >= cup1Time)
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Gets the current gametime in seconds.
	/// </summary>
	/// <returns>The current gametime.</returns>
	public int GetCurrentGametime()
	{
		return Mathf.RoundToInt(gameTime);
	}

	/// <summary>
	/// Gets the current gametime in seconds.
	/// </summary>
	/// <returns>The current gametime.</returns>
	public float GetCurrentGametimeAsFloat()
	{
		return gameTime;
	}

	/// <summary>
	/// Returns the current leader board ID depending on the level and the chapter which is played
	/// </summary>
	/// <returns>The leader board ID.</returns>
	public string GetLeaderBoardID()
	{
		string level = GameController.instance.currentLevel.ToString();
		string chapter = GameController.instance.currentChapter.ToString();
		// For example, chapter 2, level 5 gives "tordalor_lvl_2_5".
		return "tordalor_lvl_"+ chapter + "_" + level;
	}

	/// <summary>
	/// Get the past gameTime
	/// </summary>
	/// <returns>The past game time.</returns>
	public int GetPastGameTimeMilliseconds()
	{
		// Values are in hundredths of a second; for example, a maxTime of 120 and a gameTime of
		// 45.678 give 12000 − 4568 = 7432.
		return (maxTime *100) - Mathf.RoundToInt(gameTime * 100);
	}

	/// <summary>
	/// Get the left gameTime
	/// </summary>
	/// <returns>The left time.</returns>
	public int GetLeftTimeMilliseconds()
	{
		return Mathf.RoundToInt(gameTime * 100f);
	}

	public int GetPastTime()
	{
		// This counts whole seconds since the level's starting time.
		return maxTime - Mathf.RoundToInt(gameTime);
	}

	public int CalcMinutes(float time)
	{
		return Mathf.RoundToInt(time) / 60;
	}

	public int CalcSeconds(float time)
	{
		return Mathf.RoundToInt(time) % 60;
	}

	public int CalcMilliseconds(float time)
	{
		// This is the fractional part in hundredths; for example, 12.347 gives 35, and a fraction
		// of 0.995 or more gives 100.
		return Mathf.RoundToInt((time - Mathf.Floor(time)) * 100f);
	}
}
