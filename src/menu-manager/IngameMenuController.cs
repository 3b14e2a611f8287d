/*
 * Drives the in-game menus as a state machine over IngameMenuState. SetMenuState records the
 * previous state, stores the new one, and then shows the matching panel, animator trigger, HUD
 * visibility, time stop and coin bookkeeping. Every frame, MenuRoomStateUpdate reads gamepad and
 * keyboard input for the current state and turns it into state changes, popups or simulated button
 * presses. Start finds panels and buttons by fixed child paths and must run before any of these.
 * The static properties and methods all read through the instance set in Awake.
 */
using UnityEngine;

public class IngameMenuController : MenuControllerParent
{

    #region Instance
    /// <summary>
    /// Assigned in Awake; every static member dereferences it, so none of them may be used before a
    /// controller has woken.
    /// </summary>
    public static IngameMenuController instance;
    #endregion

    #region State
    /// <summary>
    /// Serialized for the inspector, but Start always overwrites it with INTRO.
    /// </summary>
    [SerializeField]
    private IngameMenuState currentMenuState;
    /// <summary>
    /// The state before the latest SetMenuState call; the NONE branch uses it to tell a resume from
    /// PAUSE apart from other returns. HideAll does not update it.
    /// </summary>
    private IngameMenuState lastMenuState;
    /// <summary>Returns current Ingame Menu state.</summary>
    public static IngameMenuState currentIngameMenuState
    {
        get
        {
            return instance.currentMenuState;
        }
    }
    /// <summary>Returns if the HUD should be set vissible or not. </summary>
    public static bool hudVisible_purchasePlusButton
    {
        get
        {
            bool visible = false;
            // True for INTRO, NONE and EXTRATIME. When the PAUSE branch of SetMenuState reads it,
            // the state is already PAUSE, so it gives false.
            switch(instance.currentMenuState)
            {
                case IngameMenuState.INTRO:
                case IngameMenuState.NONE:
                case IngameMenuState.EXTRATIME:
                    visible = true;
                    break;
                default:
                    visible = false;
                    break;
            }
            return visible;

        }
    }

	public static bool hudVisible_general
	{
		get
		{

			// Only NONE gives true, so when SetMenuState reads this in its PAUSE branch it hides
			// the HUD.
			switch(instance.currentMenuState)
			{
				case IngameMenuState.NONE:
				return true;
				default:
				return false;
			}
		}
	}

    public static bool shouldStopTime
    {
        get
        {
            // Gives false for PAUSE, FINISH, LOST and EXTRATIME, and true for INTRO, NONE and
            // OUTRO.
            switch (instance.currentMenuState)
            {
                case IngameMenuState.PAUSE:
                case IngameMenuState.FINISH:
                case IngameMenuState.LOST:
                case IngameMenuState.EXTRATIME:
                    return false;
                default:
                    return true;
            }
        } 
    }
    #endregion
    #region MenuPanelObjs
    GameObject PauseMenuPanel;
    GameObject ExtraTimePanel;
    GameObject FinishPanel;
    GameObject LostPanel;
    GameObject panelVsPopup;
    GameObject TutorialPopup;

    #region MenuButtons

    /// <summary>
    /// Each array's length matches the number of slots Start fills (5, 4, 4 and 1). SetButtonsState
    /// walks the full length, so every slot must hold a button.
    /// </summary>
    ButtonBase[] buttonsPauseMenu = new ButtonBase[5];

    ButtonBase[] buttonsFinishMenu = new ButtonBase[4];

    ButtonBase[] buttonsLost = new ButtonBase[4];

    ButtonBase[] buttonsExtraTime = new ButtonBase[1];
    #endregion
    #endregion
    #region CupSoundEffects

    [SerializeField]private AudioClip normalCup;
    [SerializeField]private AudioClip finalCup;
    [SerializeField]private AudioClip newRedcordStamp;
    [SerializeField]private AudioClip newChapterSound;
    #endregion
    #region popupVsRelated
    BallSelection vsPopupBallSelection;
    public ScrollSelection highscorePanelScrollSelection { get; private set; }
    #endregion
    #region other variables

    [SerializeField]
    private ExtraTimeController extraTimeController;

    // buttons

    private bool levelLostEnabled = false;
    /// <summary>
    /// Six slots: index 4 is the level selection button and index 5 the super sonic box, which
    /// MenuRoomStateUpdate presses in INTRO.
    /// </summary>
    ButtonBase[] buttonsVsPopup = new ButtonBase[6];

    #endregion

    #region unity methods
    void Awake()
    {
        // Assigned without a null check, so the controller that wakes last becomes the instance.
        instance = this;
        currentMenuController = this;
    }

    protected override void Start()
    {
        // The base Start runs before the state is set to INTRO and the panels are looked up.
        base.Start();
        currentMenuState = IngameMenuState.INTRO;
        lastMenuState = IngameMenuState.INTRO;

        #region find panels
        // Transform.FindChild returns null when a path is missing, and the .gameObject access then
        // throws, so these paths must match the scene hierarchy.
        PauseMenuPanel = transform.FindChild("PauseMenuPanel").gameObject;
        ExtraTimePanel = transform.FindChild("ExtraTimePanel").gameObject;
        FinishPanel = transform.FindChild("LevelFinishPanel").gameObject;
        LostPanel = transform.FindChild("LevelLostPanel").gameObject;
        // The VS popup is looked up under the parent, not under this menu.
        panelVsPopup = transform.parent.FindChild("VSPopup").gameObject;
        vsPopupBallSelection = panelVsPopup.transform.FindChild("BallSelection").GetComponent<BallSelection>();
        highscorePanelScrollSelection = GetPopupInstance(MenuPopup.HIGHSCORE).transform.FindChild("HighscorePanel/HighscoreScrollHolder").GetComponent<ScrollSelection>();
        MenuAnimator = transform.GetComponent<Animator>();

        // Only scenes with an object named "Tutorial" get a TutorialPopup; elsewhere it stays
        // null, which MenuRoomStateUpdate checks for.
        if (GameObject.Find("Tutorial") != null)
        {          
            TutorialPopup = FindObjectOfType<TutorialController>().tutorialPopup.gameObject;           
        }
        #endregion
        usingKeyboard = GameController.instance.usingKeyboardToControlMenu;
        galrerel.AnalyticsManager.Instance.EnterView("Ingame", "MyAnalytics");
        #region fill button arrays
        buttonsPauseMenu[0] = PauseMenuPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        buttonsPauseMenu[1] = PauseMenuPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsPauseMenu[2] = PauseMenuPanel.transform.FindChild("ButtonOptions").GetComponent<ButtonBase>();
        buttonsPauseMenu[3] = PauseMenuPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsPauseMenu[4] = PauseMenuPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();

        buttonsFinishMenu[0] = FinishPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsFinishMenu[1] = FinishPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsFinishMenu[2] = FinishPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();
        buttonsFinishMenu[3] = FinishPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();

        buttonsLost[0] = LostPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsLost[1] = LostPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsLost[2] = LostPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        buttonsLost[3] = LostPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();

        buttonsExtraTime[0] = ExtraTimePanel.transform.FindChild("Popup/ButtonGetIt").GetComponent<ButtonBase>();

        buttonsVsPopup[0] = panelVsPopup.transform.FindChild("StartButtonHolder/StartButton").GetComponent<ButtonBase>();
        buttonsVsPopup[1] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton0").GetComponent<ButtonBase>();
        buttonsVsPopup[2] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton1").GetComponent<ButtonBase>();
        buttonsVsPopup[3] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton2").GetComponent<ButtonBase>();
        buttonsVsPopup[4] = panelVsPopup.transform.FindChild("LevelSelectionButtonHolder/LevelSelectionButton").GetComponent<ButtonBase>();
        buttonsVsPopup[5] = panelVsPopup.transform.FindChild("ButtonHolder_ButtonSuperSonic/ButtonSuperSonic/SuperSonicTweenAnimationHolder/SuperSonicBox").GetComponent<ButtonBase>();

        #endregion
        // The intro starts marked as in transition; SetInTransitionFalse clears the flag.
        inTransition = true;
    }

    protected override void Update()
    {
        base.Update();
        // Pushed every frame, so the animator follows a gamepad being plugged in or removed.
        MenuAnimator.SetBool("useGamepad", gamePadConnected);
    }
    #endregion
    #region Methods

    #region get panel methods
    /// <summary>Returns the current ingame Menu State.</summary>
    private IngameMenuState GetCurrentMenu()
    {
        return this.currentMenuState;
    }

    /// <summary>Returns the last ingame Menu State.</summary>
    public IngameMenuState GetLastMenu()
    {
        return this.lastMenuState;
    }

    public GameObject GetExtraTimePanel()
    {
        return this.ExtraTimePanel;
    }
    #endregion

    #region selection
    protected override void GamepadButtonSelectionMenu()
    {
        // Chooses the default highlighted button for the current state; NONE and OUTRO select
        // nothing.
        switch (currentMenuState)
        {
            case IngameMenuState.INTRO:
                if (usingKeyboard || gamePadConnected)
                {
                    // Index 2 is BallShopButton2, the intro's default, and only when keyboard or
                    // gamepad control is active.
                    selectedObject = buttonsVsPopup[2].gameObject;
                    SelectGameObject(selectedObject);
                }
                break;
            case IngameMenuState.PAUSE:
                // Pause brings back the remembered selection if there is one, and otherwise falls
                // back to ButtonPlay.
                if (lastSelectedObject[0] != null)
                {
                    selectedObject = lastSelectedObject[0];
                }
                else
                {
                    selectedObject = PauseMenuPanel.transform.FindChild("ButtonPlay").gameObject;
                }
                SelectGameObject(selectedObject);
                break;
            case IngameMenuState.FINISH:
                selectedObject = FinishPanel.transform.FindChild("ButtonPlay").gameObject;
                SelectGameObject(selectedObject);
                break;
            case IngameMenuState.LOST:
                selectedObject = LostPanel.transform.FindChild("ButtonRestart").gameObject;
                SelectGameObject(selectedObject);
                break;
            case IngameMenuState.EXTRATIME:
                selectedObject = buttonsExtraTime[0].gameObject;
                SelectGameObject(selectedObject);
                break;
        }
    }
    #endregion selection

    /// <summary>Set every popup at the ingame menu to inactive.</summary>
    public static void HideAll()
    {
        if (instance.selectedObject != null)
        {
            instance.UnselectCurrentObject();
        }

        // The state is set directly here, so the NONE branch of SetMenuState does not run: the
        // coin button and the HUD are left as they were and lastMenuState keeps its old value.
        instance.currentMenuState = IngameMenuState.NONE;

        instance.MenuAnimator.SetTrigger("None");
        // resets the outer ring of the pad
        LevelController.instance.HUDScrollAnalogPadInst.ResetPad();
        // Both analog pads are reset so that no input held while the menu was open carries over.
        LevelController.instance.HUDAnalogPadInst.ResetPad();
    }

    #region enable / disable methods

    #region pause
    private void EnablePauseMenu()
    {
        PauseMenuPanel.SetActive(true);
        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
            {
                // The previous button loses its selected look before the new one is chosen;
                // without gamepad or keyboard control nothing is selected.
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
            selectedObject = PauseMenuPanel.transform.FindChild("ButtonPlay").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
            {
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
        }
        // Called from SetMenuState after the state has become PAUSE, so this enables
        // buttonsPauseMenu.
        EnableBackgroundButtons();
    }

    private void DisablePauseMenu()
    {
        PauseMenuPanel.SetActive(false);
        HUDPanel.SetVisible(true, true);
        // Resumes time and restores the level state that was saved when entering PAUSE.
        SoccerUtilities.ResumeTime();
        LevelController.SetLastState();
    }
    #endregion

    #region Extratime
    private void EnableExtraTime()
    {
        // Marked as in transition while the extra-time panel animates in.
        inTransition = true;
        ExtraTimePanel.SetActive(true);
    }
    private void DisableExtraTime()
    {
        ExtraTimePanel.SetActive(false);
    }
    #endregion

    #region finish
    private void EnableLevelFinish()
    {
        // Also shows the cursor and hides the HUD, which DisableLevelFinish shows again.
        FinishPanel.SetActive(true);
        Cursor.Instance.Show = true;
        HUDPanel.SetVisible(false, true);
        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
            {
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
            selectedObject = FinishPanel.transform.FindChild("ButtonPlay").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
            {
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
        }
    }
    private void DisableLevelFinish()
    {
        FinishPanel.SetActive(false);
        HUDPanel.SetVisible(true, true);
    }
    #endregion

    #region lost
    private void EnableLevelLost()
    {
        // SetMenuState's LOST branch does not open this panel; it appears only through
        // SetLevelLostEnabled.
        LostPanel.SetActive(true);
        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
            {
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
            selectedObject = LostPanel.transform.FindChild("ButtonRestart").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
            {
                selectedObjectButtonInterface.selectabelButton_Selected = false;
            }
        }
    }
    private void DisableLevelLost()
    {
        LostPanel.SetActive(false);
        HUDPanel.SetVisible(true, true);
    }
    #endregion

    #endregion enable / disable methods

    /// <summary>Plays a sound with respect to the cup.</summary>
    public void PlaySound(int cup)
    {
        // Cups 1 and 2 play normalCup and cup 3 plays finalCup, each only if the level has earned
        // at least that many cups. With 2 cups earned, PlaySound(3) plays nothing. Any other value
        // is ignored.
        switch (cup)
        {
            case 1:
                {
                    if (LevelInformation.instance.GetCurrentCups() >= cup)
                    {
                        Audio.PlaySound(normalCup, 1f, true, 0, false);
                    }

                }
                break;
            case 2:
                {
                    if (LevelInformation.instance.GetCurrentCups() >= cup)
                    {
                        Audio.PlaySound(normalCup, 1f, true, 0, false);

                    }
                }
                break;
            case 3:
                if (LevelInformation.instance.GetCurrentCups() >= cup)
                {
                    Audio.PlaySound(finalCup, 1f, true, 0, false);

                }
                break;
        }
    }

    public void PlayNewRecordStampSound()
    {
        Audio.PlaySound(newRedcordStamp, 1f, true, 0, false);
    }
 
    public void PlayNewChapterSound()
    {
        Audio.PlaySound(newChapterSound, 1f, true, 0, false);
    }

    public void showRateMeDialog()
    {
        // Only on level 5, and only when onDefaultRequestClicked returns true, are time and all
        // ButtonBase input stopped; nothing in this class turns ButtonBase.buttonsAllowed back on.
        if (GameController.instance.currentLevel == 5 && GameController.instance.onDefaultRequestClicked())
        {
            GameController.StopTimeAndDisableElements();
            ButtonBase.buttonsAllowed = false; 
        }
    }

    #region set ingame menu state

    /// <summary>Sets the current ingame Menu State and activates the needed panel.</summary>
    /// <param name="nextMenuState">Should be an ingame menu state</param>/>
    public static void SetMenuState(IngameMenuState nextMenuState)
    {
        // save the last menu state
        instance.lastMenuState = instance.currentMenuState;
        // set the new menu state
        instance.currentMenuState = nextMenuState;

        // The state is stored before this switch, so the helpers and properties called inside see
        // the new state.
        switch (nextMenuState)
        {
            case IngameMenuState.NONE:
                #region enable coin button
                instance.coinShopButton.SetButtonBuyingActive(true);
                #endregion
                if (instance.lastMenuState == IngameMenuState.PAUSE)
                {
                    // Coming back from PAUSE, the HUD reappears after 0.3 seconds through Invoke
                    // by method name, so renaming EnableHudState would break this. From any other
                    // state it is shown at once.
                    instance.Invoke("EnableHudState", .3f);
                    instance.MenuAnimator.SetTrigger("None");
                    NormalCamera.instance.EnableScrolling();
                }
                else
                {		
					HUDPanel.SetVisible(true, true);
                }
                break;
            case IngameMenuState.PAUSE:
                #region disable coin button
                instance.coinShopButton.SetButtonBuyingActive(false);
                #endregion
                // Time stops before the pause panel opens, and DisablePauseMenu resumes it.
                SoccerUtilities.StopTime();

                HUDPanel.SetVisible(hudVisible_general, false);
                HUDPanel.SetVisibleCoinShop(hudVisible_purchasePlusButton);

                Cursor.Instance.Show = true;

                instance.MenuAnimator.SetTrigger("PauseMenu");
                LevelController.SetState(LevelState.PAUSE);
                instance.EnablePauseMenu();
                break;
            case IngameMenuState.EXTRATIME:
                // HUD needs to be deactivated because if player is charging 
                // the timeTreeFogger will still be enabled 
                HUDPanel.SetVisible(false, true);
                HUDPanel.SetVisibleCoinShop(true);
                SoccerUtilities.StopTime();
                instance.EnableExtraTime();
                instance.MenuAnimator.SetTrigger("ExtraTime");
                break;
            case IngameMenuState.FINISH:
                // Finishing opens the panel, counts one more level toward the interstitial and
                // shop screen counters, and moves the level's coins into the player total.
                instance.EnableLevelFinish();

                // increments counter for interstitial, updates the goalcount and the shopScreenCounter. Counter for showing the shopscreen
                InterstitialController.levelsPlayedSinceLastInterstitial++;
                GameController.instance.shopScreenCounter++;
                GameController.instance.levelPlayedSinceLastShopScreen++;

                instance.MenuAnimator.SetTrigger("LevelFinish");

                // collect coins
                GameController.instance.PlayerCoins += LevelController.instance.GetCoinsCurrentLevel();
                // The level coin count is cleared right after being added, so a second FINISH or
                // LOST adds 0 rather than counting the same coins twice.
                LevelController.instance.SetCoinsCurrentLevel(0);

                // save coins to game file
                GameController.instance.SavePlayerCoins();

                // save achievement progress 
                AchievementsController.instance.UpdateWithOnlineAchievements();

                GameController.InstLivetile();
                break;
            case IngameMenuState.LOST:
                // The lost panel itself is opened separately through SetLevelLostEnabled; this
                // branch only hides the HUD and books coins and counters.
                HUDPanel.SetVisible(false, true);
                HUDPanel.SetVisibleCoinShop(false);
                // increments counter for interstitial
                InterstitialController.levelsPlayedSinceLastInterstitial++;

                InputController.ResetGamePadPosition();
                SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_GAMEOVER");



                // collect coins
                GameController.instance.PlayerCoins += LevelController.instance.GetCoinsCurrentLevel();
                LevelController.instance.SetCoinsCurrentLevel(0);


                // save coins to game file
                GameController.instance.SavePlayerCoins();

                // save achievement progress 
                AchievementsController.instance.UpdateWithOnlineAchievements();


                GameController.InstLivetile();
                break;
            case IngameMenuState.OUTRO:
                #region disable coin button
                // OUTRO only turns off coin buying.
                instance.coinShopButton.SetButtonBuyingActive(false);
                #endregion
                break;
        }

        // if a popup is active, the background buttons should be disabled
        if (instance.popupHierarchy.Count > 0)
            instance.DisableBackgroundButtons();

        instance.GamepadButtonSelection();
    }
    public void SetInTransitionTrue()
    {
        inTransition = true;
    }

    public void SetInTransitionFalse()
    {
        inTransition = false;
    }

    public void SetLevelLostEnabled()
    {
        EnableLevelLost();
    }

    public void SetLevelLostTriggers()
    {
        // check if the next level is unlocked to decide wether the resume button should be shown or not
        if (GameController.instance.currentLevel != GameController.instance.maxLevels)
            MenuAnimator.SetBool("nextLevelUnlocked", GameController.instance.CheckLevelUnlockStatus(GameController.instance.currentChapter, GameController.instance.currentLevel + 1));

        MenuAnimator.SetTrigger("LevelLost");

    }
    #endregion 

    #region MenuButtonsRelatedMethods
    protected override void MenuRoomStateUpdate()
    {
        // Polls menu input for the current state each frame; OUTRO and EXTRATIME have no input
        // handling here.
        switch (currentMenuState)
        {
            case IngameMenuState.NONE:

                // return if there is a tutorial popup active
                if (GameController.instance.currentChapter == 1 && GameController.instance.currentLevel == 1 && TutorialPopup != null && TutorialPopup.GetComponent<PopupBase>().GetShow() == true)
                    return;

                if (InputController.GamepadPauseButton)
				{
					// Pause opens only if the extra-time panel is not showing and the level is not
					// already in PAUSE or EXTRATIME.
					if(ExtraTimePanel.activeInHierarchy == false
						&& currentMenuState != IngameMenuState.PAUSE
						&& LevelController.CurrentState != LevelState.PAUSE
						&& LevelController.CurrentState != LevelState.EXTRATIME)
					{
	                    SetMenuState(IngameMenuState.PAUSE);			
					}
				}
				
                break;
            case IngameMenuState.PAUSE:
                #region ControlBack

                // In PAUSE, back takes priority over the highscore button and closes the menu
                // through HideAll.
                if (InputController.ControlBack)
                {
                    HideAll();
                }
                #endregion
                #region highscore
                else if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }
                #endregion
                break;
            case IngameMenuState.FINISH:
                #region highscore
                // In FINISH and LOST the highscore button takes priority over back, and back
                // leaves for the main menu.
                if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }
                #endregion
                #region controlBack
                else if (InputController.ControlBack)
                {
                    GotoMainMenu();
                }
                #endregion
                break;
            case IngameMenuState.LOST:
                #region highscore
                if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }
                #endregion
                #region controlBack
                else if (InputController.ControlBack)
                {
                    GotoMainMenu();
                }
				#endregion
				break;
			case IngameMenuState.INTRO:
			#region ControlBack
			if (InputController.ControlBack)
			{
				// Back in the intro simulates a full press on the level selection button.
				buttonsVsPopup[4].OnEnterDown();
				buttonsVsPopup[4].OnEnterUp();
			}
			#endregion
			#region highscore
			// These two checks are not chained with else, so back and highscore can both fire in
			// the same frame.
			if (InputController.MenuHighscoreButton && buttonsVsPopup[5] != null)
			{
				buttonsVsPopup[5].OnEnterDown();
				buttonsVsPopup[5].OnEnterUp();
			}
			#endregion
				break;
		}
	}
	#endregion

	#region set background buttons methods
	public override void EnableBackgroundButtons()
    {
        SetMenuButtonsActive(true);
    }
    public override void DisableBackgroundButtons()
    {
        SetMenuButtonsActive(false);
    }
    private void SetMenuButtonsActive(bool state)
    {
        // NONE and OUTRO have no button array, so nothing changes in those states.
        switch (currentMenuState)
        {
            case IngameMenuState.INTRO:
                SetButtonsState(buttonsVsPopup, state);
                break;
            case IngameMenuState.PAUSE:
                SetButtonsState(buttonsPauseMenu, state);
                break;
            case IngameMenuState.FINISH:
                SetButtonsState(buttonsFinishMenu, state);
                break;
            case IngameMenuState.LOST:
                SetButtonsState(buttonsLost, state);
                break;
            case IngameMenuState.EXTRATIME:
                SetButtonsState(buttonsExtraTime, state);
                break;
        }
    }

    private void SetButtonsState(ButtonBase[]  buttonArray, bool state)
    {
        for (int i = 0; i < buttonArray.Length; i++)
        {
            // Every entry must be non-null, or setEnabled throws partway through the array.
            buttonArray[i].setEnabled(state);
        }
    }

	private void EnableHudState() {
		// Called by name through Invoke from SetMenuState.
		HUDPanel.SetVisible(true,true);
	}
    #endregion set background buttons methods

    #region Callback methods
    /// <summary> Makes used of the fade out and the SoccerUtilities</summary>
    private void GotoMainMenu()
    {
        // Time is resumed and the audio mute state is matched to the sound setting before the
        // scene changes.
        SoccerUtilities.ResumeTime();
        Audio.Mute(!GameController.instance.soundEnabled, 0);
        // After a new chapter is unlocked, the main menu opens on chapter selection; otherwise it
        // opens on level selection.
        if (LevelController.instance.newChapterUnlocked == false)
            GameController.instance.mainMenuJumper = "LevelSelection";
        else
            GameController.instance.mainMenuJumper = "ChapterSelection";

        SoccerUtilities.ResetPhysic2DLayers();

        // land directly in the main menu if the shop screen should not be shown
        if (GameController.instance.shopScreenCounter >= GameController.showShopAfterLevelCount
            && GameController.instance.levelPlayedSinceLastShopScreen > 2)
        {
            GameController.instance.shopScreenCounter = 0;
            FadeOutAndCallMethod(GotoMainMenuWithShopScreen);
        }
        else
        {
            FadeOutAndCallMethod(LoadMainMenu);
        }
    }


    public delegate void Func();
    /// <summary>
    /// The fade takes 0.45 seconds and the call comes 0.5 seconds after the fade starts. Invoke
    /// looks the method up by name on this component, so the delegate must name a method of this
    /// class, not a lambda.
    /// </summary>
    private void FadeOutAndCallMethod(Func del)
    {
        Fade.FadeOut(0.45f);
        Invoke(del.Method.Name, 0.5f);
    }

    private void LoadMainMenu()
    {
        SoccerUtilities.LoadLevel("MainMenu", true);
    }

    private void GotoMainMenuWithShopScreen()
    {
        GameController.instance.ShowShopTeaser("MainMenu");
    }
    #endregion




    #endregion methods


    /// <summary>
    /// currentMenuState is serialized, and Unity stores enums by their underlying integer, so
    /// reordering these members changes the values already saved in scenes.
    /// </summary>
    public enum IngameMenuState
    {
        INTRO,
        NONE,
        PAUSE,
        FINISH,
        LOST,
        EXTRATIME,
        OUTRO
    }


}
