/*
 * Runs the extra-time offer panel. When enabled, it stores the level state, pauses the level,
 * switches to the overview camera and starts a countdown of TIME_TO_BUY_EXTRATIME seconds shown as
 * a shrinking bar. If the countdown runs out, the offer counts as declined and the level is lost.
 * Buying goes through EnoughMoneyAction, which restores the stored state, takes COST_EXTRATIME
 * coins from the level's coins first and from the saved coins after, and sets the game time to 20
 * seconds.
 */
using UnityEngine;

public class ExtraTimeController : MonoBehaviour {

	public const int COST_EXTRATIME = 100;
	public const float TIME_TO_BUY_EXTRATIME = 5f;
	/// <summary>
	/// Set by the first Awake; a later panel only logs a message, and the first one stays as
	/// instance.
	/// </summary>
	public static ExtraTimeController instance = null;
	public delegate void BuySuccessfull();
	public static event BuySuccessfull BuySuccessfully;

	[SerializeField] AudioClip kachingSound;
	[SerializeField] GameObject timebarForeground;
	[SerializeField] GameObject timebarBackground;
	private float timeToBuyLeftTimer;
	private bool boughtExtraTime;
	/// <summary>
	/// Static, so the value outlives this panel; it is set when the countdown runs out.
	/// </summary>
	public static bool userHasNotBoughtExtratime;
	/// <summary>
	/// The countdown pauses during menu transitions, snap view and open popups, and stops for good
	/// once it has hit zero or extra time was bought.
	/// </summary>
	private bool timebar_shouldBeUpdated { get { return !MenuControllerParent.inTransition && !timerWasZero && !SnapView.currentlySnapped && !boughtExtraTime && MenuControllerParent.currentPopupOpened == MenuControllerParent.MenuPopup.NONE; } }
	private bool timerWasZero;
	private float timebar_minPosition;
	private LevelState levelStateAfterExtraTime;
	 
	[SerializeField] ButtonExtraTimeGetIt buttonGetIt;

	void Awake(){
		if (instance == null){
			instance = this;
		}else{
			DebugTORDALOR.Log("2 Extratime Panels? Really?");
			return;
		}		
	}

	void Start (){
		// Minus half the background's world-space width, used as the bar's x at 0 percent. A
		// background 4 units wide gives -2.
		timebar_minPosition = -timebarBackground.renderer.bounds.extents.x;
	}


	void OnEnable(){
		// Stored before pausing so that CloseAction can restore it; a declined offer overwrites it
		// with GAMEOVER.
		levelStateAfterExtraTime = LevelController.CurrentState;
		LevelController.SetState(LevelState.PAUSE);
		CameraController.instance.SwitchCameraType(CameraController.CameraType.OVERVIEW);
		SoccerUtilities.SetCoinDisplayVisiblity(true);
		// Each enable restarts the full countdown and re-enables the buy button.
		timeToBuyLeftTimer = TIME_TO_BUY_EXTRATIME;
		boughtExtraTime = false;
		buttonGetIt.setEnabled(true);
	}
	
	public void EnoughMoneyAction(){
		CloseActionBought();
	}

	public void NotEnoughMoneyAction(){
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY,true);
	}

	void Update(){
		if (timebar_shouldBeUpdated){
			if ( timeToBuyLeftTimer > 0.0f){
				timeToBuyLeftTimer -= SoccerUtilities.iDT;
				// The percent runs from 0 to 10, not 0 to 100: with 2.5 s left of 5, 2.5 / 5 * 10
				// = 5.
				float tmpPercent = timeToBuyLeftTimer / TIME_TO_BUY_EXTRATIME * 10.0f;
				UpdateTimebar(tmpPercent);
			}else {
				buttonGetIt.setEnabled(false);
				timerWasZero = true;
				// Setting timerWasZero first also stops the countdown from running on later
				// frames.
				CloseActionNotBought();
			}			
		}
	}
	
	void UpdateTimebar(float percent){
		// The x scale equals percent directly, so a full bar has an x scale of 10.
		timebarForeground.transform.localScale = new Vector3(percent,timebarForeground.transform.localScale.y,timebarForeground.transform.localScale.z);
		// The x position moves from timebar_minPosition at 0 to 0 at 10. With minPosition -2 and
		// percent 5: Clamp01(0.5) * 2 - 2 = -1.
		timebarForeground.transform.position = new Vector2(Mathf.Clamp01(percent / 10.0f) * -timebar_minPosition + timebar_minPosition,timebarBackground.transform.position.y);
	}
	
	void CloseAction(){
		CameraController.instance.SwitchCameraType(CameraController.CameraType.NORMAL);
		IngameMenuController.instance.MenuAnimator.SetTrigger("None");
		// Restores the state stored in OnEnable, or GAMEOVER if the offer was declined.
		LevelController.SetState(levelStateAfterExtraTime);
	}

	void CloseActionNotBought(){
		// A ball still in motion is reset before the state is forced to GAMEOVER.
		if (levelStateAfterExtraTime == LevelState.BALLMOVING) {
			LevelController.instance.ResetBall();
		}
		// Overwriting the stored state before CloseAction makes CloseAction set GAMEOVER.
		levelStateAfterExtraTime = LevelState.GAMEOVER;
		CloseAction();
	 	userHasNotBoughtExtratime = true;
		SoccerUtilities.ResumeTime(); 
		IngameMenuController.instance.SetLevelLostTriggers();
		IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.LOST);
	}

	void CloseActionBought(){
		CloseAction();
		buttonGetIt.setEnabled(false);
		boughtExtraTime = true;
		timeToBuyLeftTimer = TIME_TO_BUY_EXTRATIME;
		SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("BOUGHT_EXTRATIME");
		Audio.PlaySound(kachingSound,1.0f,true,0,false);
		ResetCounter();
		// Coins are taken after the purchase has been applied; affordability was checked by the
		// buy button beforehand.
		SubstractCoins();
		LevelInformation.instance.SetGameTime(20f);
		LevelInformation.instance.SetExtraTimeCreated(false);
		IngameMenuController.HideAll();
		HUDPanel.SetVisible(true,true);
		NormalCamera.instance.BlockScrolling(false);
		NormalCamera.instance.currentlyScrolling = false;
		NormalCamera.instance.EnableScrolling();
	}
	
	void SubstractCoins(){
		// Level coins pay first. Example: with 40 level coins, the difference 40 - 100 = -60 is
		// added to PlayerCoins, taking 60 saved coins, and the level coins become 0.
		if (LevelController.instance.GetCoinsCurrentLevel() >= COST_EXTRATIME){
			LevelController.instance.SetCoinsCurrentLevel(LevelController.instance.GetCoinsCurrentLevel() - COST_EXTRATIME);
		}else {
			int differenceCoinsToPayCurrentlevelPlayerCoins = LevelController.instance.GetCoinsCurrentLevel() - COST_EXTRATIME;
			GameController.instance.PlayerCoins += differenceCoinsToPayCurrentlevelPlayerCoins;
			LevelController.instance.SetCoinsCurrentLevel(0);
		}
		// Saved after either branch so the new total persists.
		GameController.instance.SavePlayerCoins();
	}
	
	public static void ResetCounter(){
		// Does nothing outside INGAME or before any panel has registered as instance.
		if (GameController.currentGameState == GameState.INGAME && instance != null){
	  	 	instance.timeToBuyLeftTimer = TIME_TO_BUY_EXTRATIME;
		 	// 10 is the full-bar percent that UpdateTimebar expects.
		 	instance.UpdateTimebar(10.0f);
		}
	}
}
