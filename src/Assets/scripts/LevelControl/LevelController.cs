/*
 * Runs one soccer level as a frame-driven state machine and is reachable through the static
 * instance set in Awake. Awake reads chapter and level numbers, cup times and the level borders,
 * and Start gathers players, enemies, referees, mascots and the ball, then picks the two team
 * outfits and enters INTRO. Each frame, StateUpdate moves a shot through IDLE, WAITFORDRAG, DRAG,
 * WAITFORPLAYER, SHOOT and BALLMOVING, and ResetBall returns it to IDLE. AddKill counts kills
 * toward requiredKills, which grows through the Enemy.OnCreate event, and unlocks the goal when
 * the count is reached. Every transition goes through SetState, which blocks any change once GOAL
 * is reached; the GOAL branch then saves progress, unlocks chapters and opens the finish menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	/// <summary>
	/// Starts at zero and rises once for each enemy created with requiredForGoal set, through
	/// RegisterPlayer.
	/// </summary>
	private int requiredKills = 0;
	public bool canResetBall = true;

	private int lastOpponentTeam;
	public static bool shuffleOpponentTeam;

	public static LevelController instance { get; private set;}

	public Camera GUICamera;

	public HUDAnalogPad HUDAnalogPadInst;
	public HUDAnalogPad HUDScrollAnalogPadInst;

    int maxPlayTime;
    int cup3Time;
    int cup2Time;
    int cup1Time;

    //Tells about how big or broad the complete level is.
    [SerializeField]
    float levelSize = 17.78f;
    public float LevelWidth { get { return levelSize; }}
    [SerializeField]
    float levelHeight = 20f;
    public float LevelHeight { get { return levelHeight; } }

    [SerializeField]
    public LevelState currentState;
    private LevelState lastState;
    //Gets its value from the GameController and steers the behaviours of different prefabs
    public static LevelState CurrentState { get { return instance.currentState; } private set { instance.currentState = value; } }
    public LevelState LastState { get { return lastState; } private set { lastState = value; } }

    public Vector3 LastMousePos { get; private set; }

    private bool useSecondJersey;

    private int currentEnemyTeam = 1;
    private int currentPlayerTeam = 1;
    public int EnemyOutfitType { get { return currentEnemyTeam; } set { currentEnemyTeam = value; } }
    public int PlayerOutfitType { get { return currentPlayerTeam; } set { currentPlayerTeam = value; } }

    /// <summary>
    /// -2 means the slot has not been set yet, and -1 passed to SetCurrentPlayer means no player is
    /// selected. ResetBall checks these three ids in order to decide who gets the ball back.
    /// </summary>
    private int lastPlayerId = -2;
    private int lastPlayerBeforeId = -2;
    private int firstPlayer = -2;

    //Level variables
    private PlayerController[] _player;
    public int MaxPlayTime { get { return maxPlayTime; } set { maxPlayTime = value; } }
    public int Cup1Time { get { return cup1Time; } set { cup1Time = value; } }
    public int Cup2Time { get { return cup2Time; } set { cup2Time = value; } }
    public int Cup3Time { get { return cup3Time; } set { cup3Time = value; } }
    private bool unlockedGoal;
    private bool scoredGoal;

    private bool gameStarted;
    public bool ScoredGoal { get { return scoredGoal; } private set { scoredGoal = value; } }
    public bool GameStarted { get { return gameStarted; } set { gameStarted = value; } }

    private bool shootByAnalogPad;
    public void ShootByAnalogPad(){ shootByAnalogPad = true; }

    private bool shootingBlocked;
    public void SetShootAllowed(bool allowed){ shootingBlocked = !allowed; }

    public bool CompareCurrentState(LevelState state){ return instance.currentState == state; }

    private int currentPlayerId;
    private int killCounter;

    public BallBase ball {get; private set;}
    /// <summary>
    /// Looks up the ball's Transform on first access and caches it, so later reads avoid the
    /// component lookup. It needs ball to be assigned first, which happens in Start.
    /// </summary>
    public static Transform ballTransform { get {
            if (instance.g_ballTransform == null) {
                instance.g_ballTransform = instance.ball.transform;
            }
            return instance.g_ballTransform;
        } }

    private Transform g_ballTransform;

    public Keeper keeper {get; private set;}
	public NormalCamera normalCam {get; private set;}
    public List<Referee> referees { get; private set; }

	public List<EnemyHeavy> heavys { get; private set; }
    public List<Enemy> enemies { get; private set; }
    private List<PlayerController> playersAlive;
    private List<MascotAnimationController> mascots;

    public bool newChapterUnlocked = false;

	private GameObject rightLevelBorder;
	private GameObject leftLevelBorder;
	public GameObject TopLevelBorder{get; private set;}
	private GameObject bottomLevelBorder;

    private float gameOverTimer;
    /// <summary>
    /// Seconds counted down in the GOAL state before results are saved and the finish menu opens.
    /// </summary>
    private float gameEndTimer = 4f;

    private int coinsInCurrentLevel;

    private bool dragOnPlayer = false;
    private GameObject tutorialHandInst;

    /// <summary>
    /// Returns null when the id is -1 or outside the array. A slot nulled by RemovePlayerFromList
    /// also gives null.
    /// </summary>
    public PlayerController currentPlayer {
        get {
            if ((currentPlayerId >=0) && (currentPlayerId < _player.Length)) {
                return _player[currentPlayerId];
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// An out-of-range id, such as the initial -2, falls back to the first array entry instead of
    /// throwing.
    /// </summary>
    public PlayerController lastPlayer {
        get {
            try {
                return _player [lastPlayerId];
            } catch (System.IndexOutOfRangeException) {
				return _player[0];
			}
		}
	}

	public PlayerController[] GetAllPlayers() {
		return _player;
	}

    /// <summary>
    /// True once the level has ended, whether by a goal or by game over.
    /// </summary>
    public static bool gametimeIsOver {
        get {
            return instance.currentState == LevelState.GAMEOVER || instance.currentState == LevelState.GOAL;
        }
    }
	
	private RadialBar playerBar;
	private RadialBar keeperBar;
	
	public ShootIndicator shootIndicator;
	
	private HUDScore HUDScoreInst;

    private VSPopup vsPopup;
    private bool requestPause;

    /// <summary>
    /// Cup totals needed for each chapter. Index i belongs to chapter i + 1, so chapter 1 needs 0
    /// cups and chapter 9 needs 220. The GOAL branch of StateUpdate compares these values with
    /// GameController's allCups.
    /// </summary>
    private int[] unlockBarrier = new int[9];
    private bool[] unlockedChapter = new bool[9];

	void Awake () {
		// Set first so that static accessors such as CurrentState and ballTransform work from any
		// other object's Awake or Start that runs afterward.
		instance = this;

        unlockBarrier[0] = 0;
        unlockBarrier[1] = 20;
        unlockBarrier[2] = 40;
        unlockBarrier[3] = 70;
        unlockBarrier[4] = 100;
        unlockBarrier[5] = 130;
        unlockBarrier[6] = 160;
        unlockBarrier[7] = 190;
        unlockBarrier[8] = 220;

        string levelNameString = Application.loadedLevelName;
        // The scene name is split on underscores, and the second and fourth parts are parsed as
        // chapter and level. For example, A_2_B_5 gives chapter 2 and level 5. GameController
        // values that are already set (non-zero) are kept, so this only fills them when a level
        // scene is loaded directly.
        string[] levelNameStringParts = levelNameString.Split('_');
        if (GameController.instance.currentChapter == 0)
        {
            GameController.instance.currentChapter = int.Parse(levelNameStringParts[1]);
        }
        if (GameController.instance.currentLevel == 0)
        {
            GameController.instance.currentLevel = int.Parse(levelNameStringParts[3]);
        }
        MaxPlayTime = CupTimeScript.GetMaxPlayTime(GameController.instance.currentChapter, GameController.instance.currentLevel);
        Cup1Time = CupTimeScript.GetCup1Time(GameController.instance.currentChapter, GameController.instance.currentLevel);
        Cup2Time = CupTimeScript.GetCup2Time(GameController.instance.currentChapter, GameController.instance.currentLevel);
        Cup3Time = CupTimeScript.GetCup3Time(GameController.instance.currentChapter, GameController.instance.currentLevel);

		rightLevelBorder			= GameObject.Find("RightLevelBorder").gameObject;
		leftLevelBorder				= GameObject.Find("LeftLevelBorder").gameObject;
		TopLevelBorder				= GameObject.Find("TopLevelBorder").gameObject;
		bottomLevelBorder			= GameObject.Find("BottomLevelBorder").gameObject;
        HUDScoreInst = GameObject.Find("PanelHUDScore").GetComponent<HUDScore>();
        HUDAnalogPadInst = GameObject.Find("HUDAnalogPad").transform.FindChild("HUDPadButton").GetComponent<HUDAnalogPad>();
        HUDScrollAnalogPadInst = GameObject.Find("HUDScrollAnalogPad").transform.FindChild("HUDPadButton").GetComponent<HUDAnalogPad>();
        normalCam					= Camera.main.GetComponent<NormalCamera>();
		
		// Places the right border levelSize to the right of the left one. With the default 17.78
		// and a left border at x = -8.89, the right border ends up at x = 8.89. The top border is
		// likewise moved levelHeight above the bottom border.
		rightLevelBorder.transform.position = new Vector2 (leftLevelBorder.transform.position.x + levelSize, rightLevelBorder.transform.position.y);
		TopLevelBorder.transform.position = new Vector2(TopLevelBorder.transform.position.x, bottomLevelBorder.transform.position.y + levelHeight);
		
		requiredKills = 0;
        InterstitialController.interstitialCanBeShownInNextLoadingScreen = true;
        InterstitialController.RequestInterstitial();
    }

    /// <summary>
    /// Losing focus pauses play, subject to the state filter in PauseGame.
    /// </summary>
    void OnApplicationFocus(bool focusState) {
        if (focusState == false) {
            PauseGame();
        }
    }

    /// <summary>
    /// Only states where play is running open the pause menu. Intro, ball purchase, goal, game
    /// over, tutorial and an existing pause are left unchanged.
    /// </summary>
    public static void PauseGame() {
        switch (instance.currentState) {
            case LevelState.INTRO:
            case LevelState.BUYBALL:
            case LevelState.GOAL:
            case LevelState.GAMEOVER:
            case LevelState.PAUSE:
            case LevelState.TUTORIAL:
                break;
            default:
                IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.PAUSE);
                break;
        }
    }

	//Init values as soon as the application starts
	void Start () {
        GameController.currentGameState = GameState.INGAME;
        GUICamera           = GameObject.Find("NGUICamera").gameObject.camera;
		
		ball                = GameObject.FindWithTag("Ball").GetComponent<BallBase>();
		shootIndicator 		= GameObject.Find("ShootIndicator").GetComponent<ShootIndicator>();
		keeper              = GameObject.FindGameObjectWithTag("Keeper").GetComponent<Keeper>();
		
		playerBar           = GameObject.Find("Radial Bar").GetComponent<RadialBar>();
		keeperBar           = GameObject.Find("Radial Bar Keeper").GetComponent<RadialBar>();
		
		// The array order fixes each player's id below, and the id stays the index into _player
		// for the rest of the level.
		_player             = FindObjectsOfType<PlayerController>();
		vsPopup				= GameObject.Find("VSPopup").GetComponent<VSPopup>();
		
		playersAlive 				= new List<PlayerController>();
		playersAlive.AddRange(_player);

        mascots = new List<MascotAnimationController>();
        mascots.AddRange(FindObjectsOfType<MascotAnimationController>());

        referees = new List<Referee>();
        referees.AddRange(FindObjectsOfType<Referee>());

        enemies						= new List<Enemy>();
		enemies.AddRange(FindObjectsOfType<Enemy>());
        //Remove unnecessary enemy-characters
        List<Enemy> tempEnemyList	= new List<Enemy>();
        // FindObjectsOfType<Enemy> also returns keepers, referees and mascots that derive from
        // Enemy. Only the remaining opponents go into the list that AddKill removes from.
        for (int i = 0; i < enemies.Count; i++) {
            if (enemies[i] is Keeper || enemies[i] is Referee || enemies[i] is Mascot) {
                continue;
            } else {
                tempEnemyList.Add(enemies[i]);
            }
        }
        //Attach the new enemy-list
        enemies = tempEnemyList;

        //set player IDs
        for (int i = 0; i < _player.Length; i++) {
            if (_player[i] != null) {
                _player[i].SetPlayerId(i);
            }
        }

		keeperBar.target    = keeper.transform;

        for (int i = 0; i < unlockedChapter.Length; i++) {
            unlockedChapter[i] = GameController.instance.CheckChapterUnlockStatus(i + 1);
        }

        bool bluePlayerUsed = false;
        currentPlayerTeam   = GameController.instance.currentTeam;
        // Team 0 makes the player's team a random pick inside the loop below.
        if (currentPlayerTeam == 0) {
			bluePlayerUsed = true;
        }

        // Random.Range with ints excludes the upper bound, so teams are drawn from 1 to 30. The
        // loop repeats until the enemy team differs from the player team. When shuffling, the
        // drawn enemy team is written back to GameController.
        do {
            if (shuffleOpponentTeam) {
                currentEnemyTeam = Random.Range(1, 31);
                GameController.instance.EnemyTeamID = currentEnemyTeam;
            }
            else {
                currentEnemyTeam = GameController.instance.EnemyTeamID;
            }
            if (bluePlayerUsed) {
                currentPlayerTeam = Random.Range(1, 31);
            }
        } while (currentEnemyTeam == currentPlayerTeam);

        // Teams are 1-based, so both are reduced by one to index the jersey table. The table is
        // read with the player team first under the DEFAULT outfit and with the enemy team first
        // under SECOND. A true result makes the enemy wear the outfit the player is not wearing.
        switch (Singleton<CustomizationController>.Instance.myTeamOutfit) {
            case CustomizationController.Outfit.DEFAULT:
                {
                    useSecondJersey = Singleton<CustomizationController>.Instance.TrikotTable.GetValue((currentPlayerTeam-1), (currentEnemyTeam-1));
                    if (useSecondJersey) {
                        Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.SECOND);
                    } else {
                        Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.DEFAULT);
                    }
                }
                break;

            case CustomizationController.Outfit.SECOND:
                {
                    useSecondJersey = Singleton<CustomizationController>.Instance.TrikotTable.GetValue((currentEnemyTeam-1), (currentPlayerTeam-1));
                    if (useSecondJersey) {
                        Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.DEFAULT);
                    } else {
                        Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.SECOND);
                    }
                }
                break;
        }
        
		//Get Customizations
		Singleton<CustomizationController>.Instance.ApplyAppeareanceToAllPlayers( currentPlayerTeam, currentEnemyTeam, false );

        HUDScoreInst.RefreshTeams(currentPlayerTeam, currentEnemyTeam);

        UpdateReceivers();

        // Generate Clouds
        GetComponent<CloudGenerator>().GenerateClouds();

        // Enemies raise this event when created, and each one marked as required for the goal
        // raises requiredKills by one.
        Enemy.OnCreate += new Enemy.EnemyStateAction(RegisterPlayer);

		Fade.FadeIn(0.3f);

        Enemy.enemysKilledOneShot = 0;
		// Passes through SetState so that lastState and ActivateState stay consistent from the
		// first state on.
		SetState(LevelState.INTRO);
	}

    public void RegisterPlayer(bool requiredForGoal) {
        if (requiredForGoal) {
            this.requiredKills += 1;
        }
    }

    //called in update
	void Update () {
        StateUpdate();
		// Fills the player's radial bar with the share of required kills done. For example, 3 of 4
		// kills gives 75.
		playerBar.SetPercentage((float)killCounter/(float)requiredKills * 100f);

        // The HUD time is not refreshed while paused.
        if (instance.currentState != LevelState.PAUSE) {
            HUDScoreInst.RefreshTime();
        }
	}

	//updates the ingame behaviour and the animation of the playerchars
	public void UpdateReceivers(bool disableAll = false) {
		if(playerBar != null && currentPlayerId != -1){
			playerBar.target = currentPlayer.transform;		
		}
		
		for (int i = 0; i < enemies.Count; i++) {
			enemies[i].UpdateArrowStatus(disableAll);
		}
		

		for (int i = 0; i < playersAlive.Count; i++) {
			
			if (playersAlive[i].playerId == currentPlayerId) {
				playersAlive[i].UpdateArrowStatus(true);
			} else {
				playersAlive[i].UpdateArrowStatus(disableAll);
			}
		}
	}
	
	
	/// <summary>
	/// Remembers the first real player id ever selected, for use as a ResetBall fallback.
	/// </summary>
	public void SetCurrentPlayer(int cP) {

		if (cP != -1 && firstPlayer == -2) {
			firstPlayer = cP;
		}

        // Deselecting (-1) saves the outgoing id as lastPlayerId and moves the older one to
        // lastPlayerBeforeId only when they differ. For example, select 3 and deselect, then
        // select 1 and deselect: lastPlayerId becomes 1 and lastPlayerBeforeId becomes 3.
        if (cP == -1) {
            if (currentPlayerId != -1) {
                if (currentPlayerId != lastPlayerId) {
                    lastPlayerBeforeId = lastPlayerId;
                }
                lastPlayerId = currentPlayerId;
            }
        }

        currentPlayerId = cP;
		UpdateReceivers();
		playerBar.Show();
    }

    public int GetPlayerNumber() { return playersAlive.Count; }

    public int GetCoinsCurrentLevel() { return coinsInCurrentLevel; }
    public void SetCoinsCurrentLevel(int coins) { coinsInCurrentLevel = coins; }

    //returns the current player
    public int GetCurrentPlayer() { return currentPlayerId; }
    public int GetFirstPlayerID() { return firstPlayer; }
    public int GetLastPlayerID() { return lastPlayerId; }
    public void OverrideLastPlayer(int id) { lastPlayerId = id; }

	//returns the amount of kills which are needed to win the last level
	public int GetRequiredKills() { return requiredKills; }

	//returns the current amount of kills
	public int GetKillCounter() { return killCounter; }

	//returns true if the player killed enough enemies
	public bool GetGoalUnlocked() { return unlockedGoal; }

	//adds an enemy and increases the killcounter
	public void AddKill(Enemy enemy) {
        // Adds game time for each kill: 5 for a heavy enemy and 3 for others, plus 1 with the time
        // ball. A heavy kill with the time ball therefore adds 6.
        int ballType = 0;
        if (ball.ballType == BallType.TIME) {
            ballType = 1;
        }

        if (enemy is EnemyHeavy) {
            LevelInformation.instance.AddToGameTime(5 + ballType);
        } else {
            LevelInformation.instance.AddToGameTime(3 + ballType);
        }

        // Keepers and referees are left out of the enemy list in Start, so their absence is
        // expected and not logged.
        if(enemies.Contains(enemy) == true) {
            enemies.Remove(enemy);
        } else if (!(enemy is Keeper) && !(enemy is Referee))  {
            Debug.LogError("An enemy was destroyed, which was not referenced in the enemy List.");
        }

		// Keeper kills add time but do not count toward the goal.
		if (!(enemy is Keeper)) {
			killCounter+=1;
		}

		// Both conditions together hold only when the count equals requiredKills exactly, so the
		// ball catches fire on the kill that reaches the target and not on later ones.
		if (killCounter >= requiredKills && (requiredKills - killCounter) == 0) {
			ball.SetBallBurning();
		}
		
		// The unlockedGoal flag makes the keeper's goal unlock happen once per level.
		if (killCounter >= requiredKills && unlockedGoal == false) {
			unlockedGoal = true;
			if (keeper != null) {
				keeper.UnlockGoal();
			}
		}
	}
	
	/// <summary>
	/// Only a drag on the player who is currently selected is recorded. The IDLE branch of
	/// StateUpdate consumes this flag.
	/// </summary>
	public void DragOnPlayer(int playerID) {
		if (currentPlayerId == playerID) {
			dragOnPlayer = true;
		}
	}
	
	/// <summary>
	/// Removes the first living player with this id and nulls its _player slot instead of shrinking
	/// the array, so the ids of other players stay valid as indices.
	/// </summary>
	public void RemovePlayerFromList(int playerId) {
		for (int i = 0; i < playersAlive.Count; ++i) {
			if (playersAlive[i].GetPlayerId() == playerId) {
				playersAlive.RemoveAt(i);
				_player[playerId] =  null;
				break;
			}
		}
	}
    public void RemoveRefereeFromList(Referee _referee) {
        referees.Remove(_referee);
    }

    //Adds one coin to the current level concerned score
	public void AddCoin() {
		// Adds one coin to the level's running count.
		if (coinsInCurrentLevel <= int.MaxValue) {
			coinsInCurrentLevel += 1;
		}
	}

    /// <summary>
    /// Saves achievement progress when the level object is destroyed, for example on leaving the
    /// scene.
    /// </summary>
    void OnDestroy() {
        GameController.SaveAchievementsToSaveGame();
    }

    /// <summary>
    /// Returns to the state that was active before the last real change, such as resuming the state
    /// that was interrupted by PAUSE.
    /// </summary>
    public static void SetLastState() {
        SetState(instance.lastState);
    }

    public static void SetState(LevelState state) {
        //Check if current game state can be toggled!
        if (instance.currentState == LevelState.GOAL) {
            return;
        }

        //Pause logic
        if (state == LevelState.PAUSE) {
            SoccerUtilities.StopTime();
        } else if (instance.currentState == LevelState.PAUSE) {
            SoccerUtilities.ResumeTime();
        }

        //VSPopup skip logic
        if (instance.currentState == LevelState.INTRO && state == LevelState.BUYBALL && instance.vsPopup != null) {
            instance.vsPopup.Skip();
        }

        //Set state and call activation function
        if (state != instance.currentState) {
            instance.lastState = instance.currentState;
        }
        instance.currentState = state;
        instance.ActivateState(state);
    }

    /// <summary>
    /// One-time effects on entering a state. Only GAMEOVER and GOAL have any.
    /// </summary>
    void ActivateState(LevelState state) {
        switch (state) {
            case LevelState.GAMEOVER:
                for (int i = 0; i < playersAlive.Count; i++) {
                    playersAlive[i].GetAnimation().Depression();
                }
                shootIndicator.IsVisible = false;
                playerBar.Hide();
                UpdateReceivers(true);

                break;
            case LevelState.GOAL:
                scoredGoal = true;


                shootIndicator.IsVisible = false;

                // Stops the last shooter's current animation before everyone celebrates. This
                // needs lastPlayerId to be a valid index.
                if (_player[lastPlayerId] != null) {
                    _player[lastPlayerId].GetAnimation().AbortAnimation();
                }

                for (int i = 0; i < playersAlive.Count; i++) {
                    playersAlive[i].GetAnimation().Celebrate();
                }
                for (int i = 0; i < mascots.Count; i++) {
                    if (mascots[i] != null) {
                        mascots[i].Celebrate();
                    }
                }
                UpdateReceivers(true);
                break;
        }
    }

    /// <summary>
    /// Runs once per frame through Update. A SetState call here only takes effect in behaviour on
    /// the next frame, so each shot step lasts at least one frame.
    /// </summary>
    void StateUpdate() {

        switch (instance.currentState) {
            case LevelState.TUTORIAL:
                break;
            case LevelState.INTRO:
                break;
			case LevelState.IDLE:
				shootIndicator.IsVisible = false;
				
				// Aiming starts from a drag on a player who is not falling, or at once with a
				// gamepad or relative mouse control. While shooting is blocked, the branch returns
				// early and dragOnPlayer stays set.
				if ((currentPlayer != null && dragOnPlayer && !currentPlayer.CheckFalling())
					|| (InputController.useGamepad || InputController.CompareControlState(ControlState.MOUSE_RELATIVE))) {

					if (shootingBlocked) {
						return;
					}
					
					dragOnPlayer = false;
					UpdateReceivers();
					playerBar.Show();
					
					SetState (LevelState.WAITFORDRAG);
				}
				
				break;
			
			case LevelState.WAITFORDRAG:
				// A falling player keeps the game waiting here until it recovers.
				if (currentPlayer.CheckFalling()) {
                    break;
				}
				
				shootIndicator.IsVisible = true;
				
				currentPlayer.GetAnimation().StartMoving();
				UpdateReceivers();
				SetState(LevelState.DRAG);

				break;

			case LevelState.DRAG:

				// If the player falls mid-aim, the indicator is hidden and the flow goes back one
				// step to wait.
				if (currentPlayer.CheckFalling()) {
					shootIndicator.IsVisible = false;
					
					SetState(LevelState.WAITFORDRAG);
					return;
				}

				shootIndicator.IsVisible = true;

				// A shot is triggered by the on-screen pad, the gamepad button, a touch release
				// under direct control without a gamepad, or a touch press under relative mouse
				// control that is not over a GUI button.
				if (shootByAnalogPad || InputController.GamepadShootButton || 
					(InputController.instance.TouchUp(0) && InputController.CompareControlState(ControlState.DIRECT) && !InputController.useGamepad
					 || (InputController.CompareControlState(ControlState.MOUSE_RELATIVE) && InputController.instance.TouchDown(0) && !InputController.mouseOverlapsWithGuiButton))) {
					
					shootByAnalogPad = false;

                    // A blocked shot, or an indicator that is not past its minimum, cancels the
                    // shot and goes back to IDLE instead of shooting.
                    if (shootingBlocked || !shootIndicator.GetIndicatorMoreThanOne()) {
						shootIndicator.IsVisible = false;
						UpdateReceivers();
						dragOnPlayer = false;
						SetState(LevelState.IDLE);
						return;
					}

					//Start the particle system of the ball
					ball.SetParticleSystems(true);
					// The target is kept in LastMousePos because the SHOOT state uses it a few
					// frames later. Direct touch converts the screen position to world space, and
					// other modes take the pad position.
					if (InputController.CompareControlState(ControlState.DIRECT) && !InputController.useGamepad) {	
						Vector3 mousePosition = InputController.instance.TouchPosition(0);
                        LastMousePos = SoccerUtilities.ScreenToWorldPoint2D(mousePosition);
					} else {
						LastMousePos = InputController.IngamePadPosition;
					}

					// start the shooting animation
					currentPlayer.GetAnimation().StartShooting();

					//Only reset the scrolling if the game is not in gamepad mode
					if(!InputController.useGamepad) {
						normalCam.ResetScrolling();
					}

					// For the deception ball, the collider is enabled here at shot time, if the
					// shooter is not falling.
					if (ball != null && ball.transform.GetComponent<BallBase>().ballType == BallType.DECEPTION && !currentPlayer.CheckFalling()) {
						ball.transform.GetComponent<CircleCollider2D>().enabled = true;
					}

					SetState(LevelState.WAITFORPLAYER);
					shootIndicator.IsVisible = false;
					playerBar.Hide();
				}
				break;
			
			case LevelState.WAITFORPLAYER:

				if (currentPlayer.CheckFalling()) {
					SetState(LevelState.IDLE);	 //Set the game state correctly	
					break;
				}

				//holds the state until the animation is completed
				currentPlayer.GetAnimation().startShoot ();

				//animation done. New State!
				if (currentPlayer.GetAnimation().animationDone == true) {
					SetState(LevelState.SHOOT);
				}

				break;

			case LevelState.SHOOT:

				// The ball is shot toward the target saved in DRAG, and the first shot marks the
				// game as started.
				ball.Shoot(LastMousePos);
				
				if (gameStarted == false) {
					gameStarted = true;
				}

                // If no player is selected at shot time, the last player takes over so that the
                // resets below have a player to act on.
                if (currentPlayerId == -1) {
                    currentPlayerId = instance.lastPlayerId;

                    Debug.LogError("There was an issue with detecting the current player. New current player: " + currentPlayerId);
                }

				currentPlayer.GetAnimation().ResetAnimationDone();
				currentPlayer.ResetAfterShot();
				
				playerBar.Hide();
				UpdateReceivers();

                if (InputController.useAnalogPad) {
                    InputController.ResetGamePadPosition();
                }

				SetState(LevelState.BALLMOVING);
				break;
			
			case LevelState.BALLMOVING:
				// The keeper bar copies the player bar's percentage while the ball is in motion.
				keeperBar.SetPercentage(playerBar.GetPercentage());
				shootIndicator.IsVisible = false;
				
				//Gyro ball influence
				if (SystemInfo.supportsGyroscope && ball.isGrounded) {
					if (ball.rigidbody2D.velocity.x > -1 && ball.rigidbody2D.velocity.x < 1) {
						Input.gyro.enabled = true;
						//Limit the influence on the ball
                        ball.rigidbody2D.velocity += new Vector2(Mathf.Clamp(Input.acceleration.x * (Mathf.Abs(Input.gyro.userAcceleration.x) + Mathf.Abs(Input.gyro.userAcceleration.y)), -0.25f, 0.25f), 0);
                    }	
				}
				
				// The reset button, or a press under relative mouse control, brings the ball back.
				// The DragOnPlayer call sets the drag flag when the current player is still the
				// selected one, so IDLE goes straight on to aiming.
				if (InputController.GamepadBallResetButton || 
					( InputController.CompareControlState(ControlState.MOUSE_RELATIVE) && InputController.instance.TouchDown(0))) {
					ball.BallFX();
                    ResetBall();
                    DragOnPlayer(GetCurrentPlayer());
				}

				playerBar.Hide();
				break;
			
			case LevelState.GOAL:

                // After a goal, this counts down gameEndTimer (4 s by default). The finish menu
                // check then makes the saving below run only once.
                gameEndTimer -= Time.deltaTime;

                if (gameEndTimer <= 0f && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.FINISH) {

                    // Progress is saved only when the current game time beats the stored value for
                    // this level. Then each chapter still locked whose cup barrier is met by
                    // allCups, and whose index is below maxChapters, is unlocked at level 1. For
                    // example, 45 cups meets the barriers at indices 0, 1 and 2 (0, 20 and 40),
                    // which stand for chapters 1 to 3.
                    if (LevelInformation.instance.GetCurrentGametimeAsFloat() > GameController.instance.GetTime(GameController.instance.currentChapter, GameController.instance.currentLevel)) {
                        GameController.instance.SaveLevel(GameController.instance.currentChapter, GameController.instance.currentLevel, LevelInformation.instance.GetCurrentCups(), LevelInformation.instance.GetCurrentGametimeAsFloat());
                        int allCups = GameController.instance.allCups;
                        for (int i = 0; i < unlockedChapter.Length; i++) {
                            if (unlockedChapter[i] == false) {
                                if (allCups >= unlockBarrier[i]) {
                                    if (i < GameController.instance.maxChapters) {
                                        unlockedChapter[i] = true;
                                        newChapterUnlocked = true;
                                        GameController.instance.unlockingChapter = i + 1;
                                        GameController.instance.UnlockLevel(i+1, 1, true);
                                        IngameMenuController.instance.MenuAnimator.SetBool("NewChapter", true);
                                    }
                                }
                            }
                        }
                        IngameMenuController.instance.MenuAnimator.SetBool("NewRecord", true);
                    }

                    GameController.instance.UnlockNextLevel();
					GameController.instance.UpdateScoresInChapterX(GameController.instance.currentChapter, false);
                    HighscoreController.ReportHighscoreAndroid(GameController.instance.currentChapter);

                    if (IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.FINISH) {

                        //Achievements now in GameCenter-Style.
                        if (GameController.instance.currentLevel == 10) {
                            switch (GameController.instance.currentChapter) {
                                case 1:
                                    GameController.UpdateLocalAchievementProgress("newcomer", 1);
                                    break;
                                case 2:
                                    GameController.UpdateLocalAchievementProgress("hobbykicker", 1);
                                    break;
                                case 3:
                                    GameController.UpdateLocalAchievementProgress("amateurfootballer", 1);
                                    break;
                                case 4:
                                    GameController.UpdateLocalAchievementProgress("prosoccerplayer", 1);
                                    break;
                                case 5:
                                    GameController.UpdateLocalAchievementProgress("soccermaster", 1);
                                    break;
                                case 6:
                                    GameController.UpdateLocalAchievementProgress("soccerchampion", 1);
                                    break;
                                case 7:
                                    GameController.UpdateLocalAchievementProgress("soccercelebrity", 1);
                                    break;
                                case 8:
                                    GameController.UpdateLocalAchievementProgress("socceridol", 1);
                                    break;
                                case 9:
                                    GameController.UpdateLocalAchievementProgress("soccerking", 1);
                                    break;
                                case 10:
                                    GameController.UpdateLocalAchievementProgress("soccergod", 1);
                                    break;
                            }
                        }

                        // Adds up the cups of levels 1 to 10 in the current chapter and sets the
                        // chapter's cup achievement directly to that total.
                        int currentChapterCups = 0;
                        for (int i = 1; i <= 10; i++) {
                            currentChapterCups += GameController.instance.GetCups(GameController.instance.currentChapter, i);
                        }
                        string currentCupAchievement = null;
                        switch (GameController.instance.currentChapter) {
                            case 1:
                                currentCupAchievement = "neat";
                                break;
                            case 2:
                                currentCupAchievement = "nice";
                                break;
                            case 3:
                                currentCupAchievement = "great";
                                break;
                            case 4:
                                currentCupAchievement = "awesome";
                                break;
                            case 5:
                                currentCupAchievement = "super";
                                break;
                            case 6:
                                currentCupAchievement = "wow";
                                break;
                            case 7:
                                currentCupAchievement = "impressive";
                                break;
                            case 8:
                                currentCupAchievement = "sensational";
                                break;
                            case 9:
                                currentCupAchievement = "heroic";
                                break;
                            case 10:
                                currentCupAchievement = "epic";
                                break;
                        }
                        GameController.UpdateLocalAchievementProgressDirect(currentCupAchievement, currentChapterCups);

                        AchievementsController.instance.UpdateWorldAndUniverseChampion(GameController.instance.allCups);
                        GameController.UpdateLocalAchievementProgress("topscorer", 1f);
                        InputController.ResetGamePadPosition();
                        // Switching the menu to FINISH stops this branch from running again on
                        // later frames.
                        IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.FINISH);

                        GameController.SaveAchievementsToSaveGame();
                    }
                }

				break;
				
			case LevelState.GAMEOVER:
				break;
			
			// While paused, the analog pad is reset every frame and the shot indicator is hidden.
			case LevelState.PAUSE:
				
				HUDAnalogPadInst.ResetPad();
				shootIndicator.IsVisible = false;
				break;
        }
    }

    //Resets the ball to the player
    public void ResetBall() {
        ball.SetParticleSystems(false);

        // Chooses who gets the ball: the last player if still alive, else the one before (when
        // ever set), else the first player chosen, else the first one alive.
        int recentPlayer;
        if (_player[lastPlayerId] != null) {
            recentPlayer = lastPlayerId;
        } else {
            if (lastPlayerBeforeId != -2 && _player[lastPlayerBeforeId] != null) {
                recentPlayer = lastPlayerBeforeId;
            } else {
                recentPlayer = _player[firstPlayer] != null ? firstPlayer : playersAlive[0].playerId;
            }
        }

        shootIndicator.IsVisible = false;
        ball.rigidbody2D.velocity = Vector2.zero;
        Vector3 position = _player[recentPlayer].transform.position;
        // Mathf.Sign returns 1 for zero as well. So when the player is right of the ball, or level
        // with it, the ball goes 0.1 to the player's left, and otherwise 0.1 to the right, on the
        // side it came from.
        if (Mathf.Sign(position.x - ball.transform.position.x) == 1) {
            ball.transform.position = new Vector3(position.x - 0.1f, position.y, position.z);
        } else {
            ball.transform.position = new Vector3(position.x + 0.1f, position.y, position.z);
        }

        ball.BallFX();
        ball.transform.FindChild("BallSprite").transform.localPosition = Vector3.zero;
        ball.ResetSpikedBall();
        // The player takes the ball and the state goes back to IDLE, which starts the next shot
        // cycle.
        _player[recentPlayer].TakeBall(ball.gameObject);
        SetState(LevelState.IDLE);
    }

    //Load LeaderboardPlayers scores
    public void loadLeaderboardPlayerScore() {
        // Asks for the all-time friends scores of this level's leaderboard. The results are not
        // handled in this method.
        GameCenterManager.getScore(LevelInformation.instance.GetLeaderBoardID(), GCBoardTimeSpan.ALL_TIME, GCCollectionType.FRIENDS);
    }

}
