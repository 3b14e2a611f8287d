/*
 * Drives the main menu's flow between the main, team, jersey, chapter and level selection screens.
 * Start looks up panels and buttons by child path, spawns five player figures under a holder that
 * is parked offscreen, and picks the first screen from GameController.mainMenuJumper. The static
 * SetMenuState records the previous state and fires an animator trigger. With a fade, it defers
 * the panel swap to DisablePanelOnFadeFinish, which the fade tween calls when the fade-out ends.
 * MenuRoomStateUpdate turns input and the static one-frame back/forward flags into state changes,
 * and SetMenuButtonsActive toggles only the current screen's controls. Jersey selection reuses the
 * team panel, so moving between those two skips the fade and panel swap.
 */
using UnityEngine;

public class MenuController : MenuControllerParent
{
    /// <summary>
    /// Set in Awake; the static SetMenuState reaches all state through it, so it must not be called
    /// before this object has woken.
    /// </summary>
    public static MenuController instance = null;

    public delegate void GotoJerseyMenuAction();
    public static event GotoJerseyMenuAction OnGoingToJerseySelection;


    /// <summary>
    /// NONE is only the value before the first SetMenuState call; the switches use it to tell the
    /// initial entry from a real transition.
    /// </summary>
    [System.Serializable]
    public enum MenuState
    {
        NONE,
        MAIN,
        TEAMSELECTION,
        JERSEYSELECTION,
        CHAPTERSELECTION,
        LEVELSELECTION
    }
    public MenuState currentMenuState { get; private set; }
    public SocialCube.SocialCubeItem[] socialCubeItems;

    [SerializeField]
    private GameObject playerMenuPrefab;
    private GameObject playerMenu1;
    private GameObject playerMenu2;
    private GameObject playerMenu3;
    private GameObject playerMenu4;
    private GameObject playerMenu5;

    [SerializeField]
    private AudioClip backgroundMusic;

    /// <summary>
    /// State before the most recent SetMenuState call; DisablePanelOnFadeFinish uses it to know
    /// which panel to hide.
    /// </summary>
    private MenuState lastMenuState;

    private GameObject MainMenuPanel;
    private GameObject TeamSelectionPanel;
    private GameObject ChapterSelectionPanel;
    private GameObject LevelSelectionPanel;

    /// <summary>
    /// Filled lazily on the first entry into level selection, not in Start.
    /// </summary>
    private ButtonBase[] LevelSelectionButtons;

    private ScrollSelection TeamSelectionPanelSwipeSelection;
    private ScrollSelection ChapterSelectionPanelSwipeSelection;
    private ScrollSelection JerseySwipeSelection;

    private ButtonLocalHighscore buttonLocalHighscore;

    /// <summary>
    /// Raised from outside this class and cleared every Update, so each press acts as a one-frame
    /// pulse that MenuRoomStateUpdate can see once.
    /// </summary>
    public static bool MenuBackButtonPressed;
    public static bool MenuForwardButtonPressed;

    /// <summary>
    /// The five spawned figures, all parented to playerHolder; index order does not match draw
    /// order, which comes from the sorting offsets in Start.
    /// </summary>
    private GameObject[] playerMenu = new GameObject[5];

    /// <summary>
    /// Where playerHolder stands when the team screen is visible; it is recorded before the holder
    /// is moved offscreen.
    /// </summary>
    private Vector3  playerHolderOrigPosition;
    Vector3 playerHolderOffscreenPosition;

    private FollowPosition playerHolderFollowPositionScript;

    [SerializeField]
    private GameObject playerHolder;

    /// <summary>
    /// Array sizes match the number of child buttons looked up in Start; each slot is filled by a
    /// fixed path.
    /// </summary>
    private ButtonBase[] MainMenuButtons = new ButtonBase[6];
    private ButtonBase[] TeamSelectionButtons = new ButtonBase[2];
    private ButtonBase[] ChapterSelectionButtons = new ButtonBase[4];
    private ButtonBase[] LevelSelectionNavigationButtons = new ButtonBase[3];

    void Awake()
    {
        // Done in Awake rather than Start so other objects' Start methods can already reach the
        // controller.
        instance = this;
        MenuControllerParent.currentMenuController = this;
    }

    protected override void Start()
    {
        base.Start();

        MainMenuPanel = transform.FindChild("MainMenuPanel").gameObject;
        TeamSelectionPanel = transform.FindChild("TeamSelectionPanel").gameObject;
        ChapterSelectionPanel = transform.FindChild("ChapterSelectionPanel").gameObject;
        LevelSelectionPanel = transform.FindChild("LevelSelectionPanel").gameObject;
     
        buttonLocalHighscore = LevelSelectionPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonLocalHighscore>();
        TeamSelectionPanelSwipeSelection = TeamSelectionPanel.transform.FindChild("TeamFlags").GetComponent<ScrollSelection>();
        ChapterSelectionPanelSwipeSelection = ChapterSelectionPanel.transform.FindChild("ChapterSelection").GetComponent<ScrollSelection>();
        JerseySwipeSelection = TeamSelectionPanel.transform.FindChild("ScrollJerseys").GetComponent<ScrollSelection>();

        MenuAnimator = transform.GetComponent<Animator>();

        currentMenuState = MenuState.NONE;
        lastMenuState = MenuState.NONE;

        Audio.PlaySound(backgroundMusic, 1.0f, false, 1, false);

        // Copied from GameController once; the keyboard-menu setting is not re-read later in this
        // class.
        usingKeyboard = GameController.instance.usingKeyboardToControlMenu;

        // A screen requested on the GameController skips the main menu. Coin and cup displays are
        // then switched on by SetMenuState because the previous state is NONE.
        if (GameController.instance.mainMenuJumper == "ChapterSelection")
        {
            SetMenuState(MenuState.CHAPTERSELECTION, true);
        }
        else if (GameController.instance.mainMenuJumper == "LevelSelection")
        {
            SetMenuState(MenuState.LEVELSELECTION, true);
        } 
        else 
        {
            // Shows the main panel right away; the fade callback will enable it again, which is
            // harmless, and hides the coin and cup displays.
            EnableMainMenuPanel();
            SetMenuState(MenuState.MAIN, true);
        }

        //Analytic Track
        miberen.AbstractManager<galrerel.AnalyticsManager, miberen.AnalyticsConnector, object>.Instance.EnterView("MainMenu", "MyAnalytics");

        Cursor.Instance.Show = true;

        // The button lookups run after the first SetMenuState call. That call only queues the
        // panel swap on the fade, so the arrays are filled before the swap callback or any input
        // can use them.
        MainMenuButtons[0] = MainMenuPanel.transform.FindChild("ButtonFacebook").GetComponent<ButtonBase>();
        MainMenuButtons[1] = MainMenuPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>(); ;
        MainMenuButtons[2] = MainMenuPanel.transform.FindChild("ButtonOptions").GetComponent<ButtonBase>();
        MainMenuButtons[3] = MainMenuPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();
        MainMenuButtons[4] = MainMenuPanel.transform.FindChild("ButtonHolder_SocialCube/SocialCube").GetComponent<ButtonBase>();
        MainMenuButtons[5] = MainMenuPanel.transform.FindChild("ButtonGPGSLogin").GetComponent<ButtonBase>();

        
        TeamSelectionButtons[0] = TeamSelectionPanel.transform.FindChild("ButtonBack").GetComponent<ButtonBase>();
        TeamSelectionButtons[1] = TeamSelectionPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();

        ChapterSelectionButtons[0] = ChapterSelectionPanel.transform.FindChild("ButtonBack/ButtonBack").GetComponent<ButtonBase>();
        ChapterSelectionButtons[1] = ChapterSelectionPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        ChapterSelectionButtons[2] = ChapterSelectionPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();
        ChapterSelectionButtons[3] = ChapterSelectionPanel.transform.FindChild("ButtonBack/ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();

        LevelSelectionNavigationButtons[0] = LevelSelectionPanel.transform.FindChild("ButtonBack/ButtonBack").GetComponent<ButtonBase>();
        LevelSelectionNavigationButtons[1] = LevelSelectionPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        LevelSelectionNavigationButtons[2] = LevelSelectionPanel.transform.FindChild("ButtonBack/ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();

        if (!GameController.instance.adsAway) 
        {
            GameController.InitAd();
        } 

        playerHolderFollowPositionScript = playerHolder.GetComponent<FollowPosition>();
        // Kept off while the holder is offscreen so it does not pull the holder back;
        // EnableTeamSelectionPanel turns it on again.
        playerHolderFollowPositionScript.enabled = false;
        
        playerHolderOrigPosition = playerHolder.transform.position;

        // The five figures share one prefab but differ in position, tilt, scale and sorting
        // offset. A negative x scale mirrors a figure horizontally.
        playerMenu[0] = Instantiate(playerMenuPrefab, new Vector3(-5.683f, -4.1393f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 6f))) as GameObject;
        playerMenu[0].transform.localScale = new Vector3(-2.4f, 2.4f, 1f);
        playerMenu[0].GetComponent<PositioningPlayerInMenu>().SetPositionFactors(0.18f, 0.25f);

        foreach (SpriteRenderer sr in playerMenu[0].GetComponentsInChildren<SpriteRenderer>(true))
        {
            // Sorting offsets decide overlap: +500 (index 3, scale 2.75) draws in front, then +400
            // (index 0, 2.4), +300 (index 4, 2.25), +200 (index 1, 1.95), +100 (index 2, 1.85).
            // The largest figures sit in front.
            sr.sortingOrder += 400;
        }

        playerMenu[1] = Instantiate(playerMenuPrefab, new Vector3(5.3069f, -2.5787f, 0f), Quaternion.Euler(new Vector3(0f, 0f, -2f))) as GameObject;
        playerMenu[1].transform.localScale = new Vector3(-1.95f, 1.95f, 1f);
        playerMenu[1].GetComponent<PositioningPlayerInMenu>().SetPositionFactors(0.86f, 0.334f);

        foreach (SpriteRenderer sr in playerMenu[1].GetComponentsInChildren<SpriteRenderer>(true))
        {
            sr.sortingOrder += 200;
        }

        playerMenu[2] = Instantiate(playerMenuPrefab, new Vector3(-3.5143f, -2.0385f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 7f))) as GameObject;
        playerMenu[2].transform.localScale = new Vector3(-1.85f, 1.85f, 1f);
        playerMenu[2].GetComponent<PositioningPlayerInMenu>().SetPositionFactors(0.34f, 0.37f);

        foreach (SpriteRenderer sr in playerMenu[2].GetComponentsInChildren<SpriteRenderer>(true))
        {
            sr.sortingOrder += 100;
        }

        playerMenu[3] = Instantiate(playerMenuPrefab, new Vector3(-0.45512f, -5.4297f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
        playerMenu[3].transform.localScale = new Vector3(2.75f, 2.75f, 1f);
        playerMenu[3].GetComponent<PositioningPlayerInMenu>().SetPositionFactors(0.5f, 0.22f);

        foreach (SpriteRenderer sr in playerMenu[3].GetComponentsInChildren<SpriteRenderer>(true))
        {
            sr.sortingOrder += 500;
        }

        playerMenu[4] = Instantiate(playerMenuPrefab, new Vector3(2.3658f, -3.8092f, 0f), Quaternion.Euler(new Vector3(0f, 0f, -5f))) as GameObject;
        playerMenu[4].transform.localScale = new Vector3(2.25f, 2.25f, 1f);
        playerMenu[4].GetComponent<PositioningPlayerInMenu>().SetPositionFactors(0.7f, 0.285f);

        foreach (SpriteRenderer sr in playerMenu[4].GetComponentsInChildren<SpriteRenderer>(true))
        {
            sr.sortingOrder += 300;
        }

        playerMenu[0].transform.parent = playerHolder.transform;
        playerMenu[1].transform.parent = playerHolder.transform;
        playerMenu[2].transform.parent = playerHolder.transform;
        playerMenu[3].transform.parent = playerHolder.transform;
        playerMenu[4].transform.parent = playerHolder.transform;

        // Called directly, after parenting and before the holder is moved offscreen, so each
        // figure is positioned while the holder is still at its original position.
        for (int i = 0; i < playerMenu.Length; i++)
        {
            playerMenu[i].GetComponent<PositioningPlayerInMenu>().Start();
        }

        //Hide Holder and put offscreen 
        playerHolder.transform.parent = null;

        // Far outside any camera view; the holder waits here whenever the team and jersey screens
        // are not shown.
        playerHolderOffscreenPosition = new Vector3(-100f, -100f, 1f);

        playerHolder.transform.position = playerHolderOffscreenPosition;
        
        
        //Turn off fade
        
        Fade.FadeOut(0.0001f);
        Fade.SetValue(1f);

        InterstitialController.interstitialCanBeShownInNextLoadingScreen = false;

        GameController.instance.CheckLoginOnStart();

        // Figures are only resized while the team or jersey screen shows them. The subscription is
        // removed in OnDestroy so the GameController event does not keep calling a destroyed menu.
        GameController.OnResize += CheckIfPlayersInMenuResize;
    }


    protected override void Update()
    {
        base.Update();
        MenuAnimator.SetBool("useGamepad", gamePadConnected);
        // Cleared after base.Update so a press raised during the frame is seen once and does not
        // repeat on the next frame.
        MenuBackButtonPressed = false;
        MenuForwardButtonPressed = false;
    }


    private void CheckIfPlayersInMenuResize()
    {
        // Jersey selection is included because it shows the same figures on the shared team panel.
        if (currentMenuState == MenuState.TEAMSELECTION || currentMenuState == MenuState.JERSEYSELECTION)
        {
            GameController.CallResizePlayersInMenu();
        }
    }

    private void OnDestroy()
    {
        GameController.OnResize -= CheckIfPlayersInMenuResize;
    }


    public MenuState GetCurrentMenu()
    {
        return currentMenuState;
    }

    public MenuState GetLastMenu()
    {
        return lastMenuState;
    }

    public void CheckForGamepad()
    {
        GamepadButtonSelection();
    }

    /// <summary>
    /// Only the main and level screens pick a default gamepad selection here; the other states
    /// select nothing in this method.
    /// </summary>
    protected override void GamepadButtonSelectionMenu()
    {
        switch (currentMenuState)
        {
            case MenuState.MAIN:
                //Reselect the last item selected or the Play Button
                if (lastSelectedObject[0] == null)
                {
                    selectedObject = MainMenuPanel.transform.FindChild("ButtonPlay").gameObject;
                }
                else
                {
                    selectedObject = lastSelectedObject[0];
                    lastSelectedObject[0] = null;
                }

                SelectGameObject(selectedObject);
                break;
            case MenuState.LEVELSELECTION:
                LevelSelectionPanelButtonSelection();

                break;
        }
    }

    /// <summary>
    /// Does nothing while the level panel is inactive, for example during the fade before
    /// EnableLevelSelectionMenuPanel runs, which calls this method again.
    /// </summary>
    private void LevelSelectionPanelButtonSelection()
    {
        if (LevelSelectionPanel.activeInHierarchy == true)
        {
            if (lastSelectedObject[0] == null)
            {
                selectedObject = null;
                // Preference order: the last unlocked level, then level 10 if it is not completed,
                // then level 1. For example, a last unlocked level of 3 selects "ButtonLevel_3"; a
                // result of 0 with level 10 open selects "ButtonLevel_10".
                if (GameController.instance.GetLastUnlockedLevel(GameController.instance.currentChapter) > 0)
                {
                    selectedObject = LevelSelectionPanel.transform.FindChild("LevelButtons").transform.FindChild("ButtonLevel_" + GameController.instance.GetLastUnlockedLevel(GameController.instance.currentChapter)).gameObject;
                }
                else if (!GameController.instance.IsLevelCompleted(GameController.instance.currentChapter, 10))
                {
                    selectedObject = LevelSelectionPanel.transform.FindChild("LevelButtons").transform.FindChild("ButtonLevel_10").gameObject;
                }

                // Reached when the last unlocked level is 0 or less and level 10 is already
                // completed.
                if (selectedObject == null)
                {
                    selectedObject = LevelSelectionPanel.transform.FindChild("LevelButtons").transform.FindChild("ButtonLevel_1").gameObject;
                }
            }
            else
            {
                selectedObject = lastSelectedObject[0];
                lastSelectedObject[0] = null;
            }

            SelectGameObject(selectedObject);
        }
    }

    public override void EnableBackgroundButtons()
    {
        SetMenuButtonsActive(true);
    }

    public override void DisableBackgroundButtons()
    {
        SetMenuButtonsActive(false);
    }

    /// <summary>
    /// The coin shop button is toggled on every screen; everything else depends on the current
    /// state.
    /// </summary>
    private void SetMenuButtonsActive(bool state)
    {
        coinShopButton.setEnabled(state);

        switch (currentMenuState)
        {
            case MenuState.MAIN:
                for (int i = 0; i < MainMenuButtons.Length; i++)
                {
                    MainMenuButtons[i].setEnabled(state);
                }
                break;
            case MenuState.TEAMSELECTION:
                for (int i = 0; i < TeamSelectionButtons.Length; i++)
                {
                    TeamSelectionButtons[i].setEnabled(state);
                }

                TeamSelectionPanelSwipeSelection.SetSwipeEnabled(state);

                if (TeamSelectionPanelSwipeSelection.selectedItem != null)
                {
                    TeamSelectionPanelSwipeSelection.selectedItem.GetComponent<TeamSelectionFlag>().isClickable = state;
                }
                break;
            case MenuState.CHAPTERSELECTION:
                for (int i = 0; i < ChapterSelectionButtons.Length; i++)
                {
                    ChapterSelectionButtons[i].setEnabled(state);
                }

                if (ChapterSelectionPanelSwipeSelection.selectedItem != null)
                {
                    ChapterSelectionPanelSwipeSelection.selectedItem.GetComponent<ChapterSelectionItems>().isClickable = state;
                }

                ChapterSelectionPanelSwipeSelection.SetSwipeEnabled(state);
                break;
            // Jersey selection shares the team panel, so it toggles the team panel's Back and Play
            // buttons and the jersey scroller instead of the team flags.
            case MenuState.JERSEYSELECTION:
                for (int i = 0; i < TeamSelectionButtons.Length; i++)
                {
                    TeamSelectionButtons[i].setEnabled(state);
                }

                JerseySwipeSelection.SetSwipeEnabled(state);
                break;
            case MenuState.LEVELSELECTION:
                for (int i = 0; i < LevelSelectionNavigationButtons.Length; i++)
                {
                    LevelSelectionNavigationButtons[i].setEnabled(state);
                }

                // Needs LevelSelectionButtons to have been filled by a previous entry into level
                // selection.
                for (int i = 0; i < LevelSelectionButtons.Length; i++)
                {
                    LevelSelectionButtons[i].setEnabled(state);
                }

                break;
        }

        // When disabling, the highlighted button also loses its selected look so no control
        // appears focused under a popup.
        if (!state && selectedObject != null)
        {
            selectedObjectButtonInterface.selectabelButton_Selected = false;
        }
    }

    protected override void MenuRoomStateUpdate()
    {
        switch (currentMenuState)
        {
            case MenuState.MAIN:
                if (InputController.ControlBack)
                {
                    // The active-panel checks ignore input while the old panel is still shown
                    // during a fade, so a transition is not triggered twice.
                    if (MainMenuPanel.activeInHierarchy == true)
                    {
                        DebugTORDALOR.Log("Calling App Quit");
                        Application.Quit();
                    }
                }

                if (MenuForwardButtonPressed)
                {
                    SetMenuState(MenuState.TEAMSELECTION, true);
                }
                else if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }

                break;
            case MenuState.TEAMSELECTION:
                // Back from team selection saves the chosen team and fades to the main menu; no
                // jersey reset happens on this path.
                if (InputController.ControlBack || MenuBackButtonPressed)
                {
                    if (TeamSelectionPanel.activeInHierarchy == true)
                    {
                        GameController.instance.SavePlayerTeam();

                        TeamSelectionPanelSwipeSelection.SetSwipeEnabled(false);

                        SetMenuState(MenuState.MAIN, true);

                        PlaySoundIfNotButtonPressed(MenuBackButtonPressed, buttonSoundPositive);
                    }
                }

                // Moving to jerseys stays on the same panel with no fade, so only the active
                // scroller changes: team flags off, jerseys on.
                if (InputController.ControlEnterUp || MenuForwardButtonPressed)
                {
                    GameController.instance.SavePlayerTeam();
                    TeamSelectionPanelSwipeSelection.SetSwipeEnabled(false);
                    JerseySwipeSelection.SetSwipeEnabled(true);

                    SetMenuState(MenuState.JERSEYSELECTION);
                    PlaySoundIfNotButtonPressed(MenuForwardButtonPressed, buttonSoundPositive);
                }

               
                break;
            case MenuState.JERSEYSELECTION:
                if (InputController.ControlBack || MenuBackButtonPressed)
                {
                    if (TeamSelectionPanel.activeInHierarchy == true)
                    {
                        JerseySwipeSelection.SetSwipeEnabled(false);
                        TeamSelectionPanelSwipeSelection.SetSwipeEnabled(true);

                        SetMenuState(MenuState.TEAMSELECTION);
                        PlaySoundIfNotButtonPressed(MenuBackButtonPressed, buttonSoundPositive);
                    }
                }

                // Enter acts on the jersey itself, through the selected item's shop button, rather
                // than advancing; only the forward flag moves on to chapter selection.
                if (InputController.ControlEnterUp)
                {
                    JerseySwipeSelection.selectedItem.GetComponentInChildren<JerseyShopButton>().OnButtonClick();
                }

                if (MenuForwardButtonPressed)
                {
                    JerseySwipeSelection.SetSwipeEnabled(false);
                    SetMenuState(MenuState.CHAPTERSELECTION, true);
                    PlaySoundIfNotButtonPressed(MenuForwardButtonPressed, buttonSoundPositive);
                }
                break;
            case MenuState.CHAPTERSELECTION:
                if (InputController.ControlBack || MenuBackButtonPressed)
                {
                    if (ChapterSelectionPanel.activeInHierarchy == true)
                    {
                        ChapterSelectionPanelSwipeSelection.SetSwipeEnabled(false);

                        SetMenuState(MenuState.TEAMSELECTION, true);
                        // Going back from chapters resets the outfit to default and reapplies the
                        // team, so a jersey previewed in the jersey screen is dropped.
                        Singleton<CustomizationController>.Instance.SetMyTeamOutfit(CustomizationController.Outfit.DEFAULT);
                        Singleton<CustomizationController>.Instance.ReapplyCurrentTeam(true, false);
                        PlaySoundIfNotButtonPressed(MenuBackButtonPressed, buttonSoundPositive);
                        // Leaves the switch so the highscore and forward checks below cannot also
                        // fire in the same frame.
                        break;
                    }
                }

                if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }
                else if (InputController.ControlEnterUp || MenuForwardButtonPressed)
                {
                    ChapterSelectionItems selectedItem = ChapterSelectionPanelSwipeSelection.selectedItem.GetComponent<ChapterSelectionItems>();
                    // A locked chapter does not change state; it only plays its locked sound.
                    if (!selectedItem.isLocked)
                    {
                        ChapterSelectionPanelSwipeSelection.SetSwipeEnabled(false);
                        SetMenuState(MenuState.LEVELSELECTION, true);
                        PlaySoundIfNotButtonPressed(MenuForwardButtonPressed, buttonSoundPositive);
                    }
                    else
                    {
                        selectedItem.PlayLockedSound();
                    }
                }
                break;
            case MenuState.LEVELSELECTION:
                if (InputController.ControlBack || MenuBackButtonPressed)
                {
                    if (LevelSelectionPanel.activeInHierarchy == true)
                    {
                        SetMenuState(MenuState.CHAPTERSELECTION, true);
                        // Plays the click regardless of whether the back flag or a control caused
                        // it.
                        Audio.PlaySound(buttonSoundPositive, 1.0f, true, 0, false);	
                        break;
                    }
                }

                if (InputController.MenuHighscoreButton)
                {
                    ShowPopup(MenuPopup.HIGHSCORE, true);
                }

                break;
        }
    }

    /// <summary>
    /// When the flag is set, the change came from an on-screen button and no sound is played here;
    /// keyboard or gamepad input gets the positive click.
    /// </summary>
    private void PlaySoundIfNotButtonPressed(bool buttonPressed, AudioClip sound)
    {
        if (!buttonPressed)
        {
            Audio.PlaySound(sound, 1.0f, true, 0, false);
        }
    }
        
    /// <summary>
    /// Every call overwrites lastMenuState, even when the next state equals the current one.
    /// </summary>
    public static void SetMenuState(MenuState nextMenuState, bool fade = false)
    {
        instance.lastMenuState = instance.currentMenuState;
        instance.currentMenuState = nextMenuState;


        switch (nextMenuState)
        {
            case MenuState.MAIN:
                instance.MenuAnimator.SetTrigger("MainMenu");
                break;
            case MenuState.TEAMSELECTION:
                instance.MenuAnimator.SetTrigger("TeamSelection");
                break;
            case MenuState.JERSEYSELECTION:
                instance.MenuAnimator.SetTrigger("Jersey");
                OnGoingToJerseySelection();
                break;
            case MenuState.CHAPTERSELECTION:
                instance.MenuAnimator.SetTrigger("ChapterSelection");
                break;
            case MenuState.LEVELSELECTION:
                instance.MenuAnimator.SetTrigger("LevelSelection");
                break;
        }

        // Side effects depend on the state being left. The first entry from NONE shows the coin
        // and cup displays unless it goes to the main menu. Any entry into team selection from
        // main, jersey or chapter scrolls the jersey scroller to item 4. Leaving level selection
        // clears the current selection.
        switch (instance.lastMenuState)
        {
            case MenuState.NONE:
                if (instance.currentMenuState != MenuState.MAIN)
                {
                    instance.coinDisplay.SetActive(true);
                    instance.cupDisplay.SetActive(true);
                }
                break;
            case MenuState.JERSEYSELECTION:
            case MenuState.CHAPTERSELECTION:
            case MenuState.MAIN:
                if (instance.currentMenuState == MenuState.TEAMSELECTION)
                {
					instance.JerseySwipeSelection.ScrollToItem(4, true);
                }
                break;
            case MenuState.LEVELSELECTION:
                instance.UnselectCurrentObject();
                break;
        }

        // With a fade, the panel swap and gamepad selection wait for the fade-out to finish.
        // Without one, panels stay as they are, which is how the team and jersey screens swap on
        // their shared panel.
        if (fade)
        {
            Fade.instance.overlayTween.AddOnFinished(instance.DisablePanelOnFadeFinish);
            Fade.FadeOut(0.35f);
        }
        else
        {
            instance.GamepadButtonSelection();
        }
    }

    /// <summary>
    /// Runs as the fade tween's finish callback. It hides the panel of lastMenuState, shows the
    /// panel of currentMenuState, fades back in, and unregisters itself so the next fade does not
    /// call it again.
    /// </summary>
    public void DisablePanelOnFadeFinish()
    {
        switch (lastMenuState)
        {
            case MenuState.MAIN:
                MainMenuPanel.SetActive(false);
                break;
            case MenuState.TEAMSELECTION:
            case MenuState.JERSEYSELECTION:
                // Leaving the team or jersey screen disables the follower before moving the
                // holder, so the holder stays parked at the offscreen position.
                playerHolderFollowPositionScript.enabled = false;
                playerHolder.transform.position = playerHolderOffscreenPosition;

                TeamSelectionPanel.SetActive(false);
                break;
            case MenuState.CHAPTERSELECTION:
                ChapterSelectionPanel.SetActive(false);
                ChapterSelectionPanelSwipeSelection.SetSwipeEnabled(false);
                break;
            case MenuState.LEVELSELECTION:
                LevelSelectionPanel.SetActive(false);
                break;
            // NONE hides nothing, which covers the first fade started from Start.
            case MenuState.NONE:
                break;
            default:
                Debug.LogError("No Function is implemented for the menu state: " + lastMenuState);
                break;
        }

        // JERSEYSELECTION has no case here and would only log the error, so jersey selection must
        // be entered without a fade, as MenuRoomStateUpdate does.
        switch (currentMenuState)
        {
            case MenuState.MAIN:
                EnableMainMenuPanel();
                break;
            case MenuState.TEAMSELECTION:
                EnableTeamSelectionPanel();
                break;
            case MenuState.CHAPTERSELECTION:
                EnableChapterSelectionPanel();
                break;
            case MenuState.LEVELSELECTION:
                EnableLevelSelectionMenuPanel();
                break;
            default:
                Debug.LogError("No Function is implemented for the menu state: " + currentMenuState);
                break;
        }

        Fade.FadeIn(0.35f);

        Fade.instance.overlayTween.RemoveOnFinished(new EventDelegate(DisablePanelOnFadeFinish));

        GamepadButtonSelection();
    }



    public void EnableMainMenuPanel()
    {
        MainMenuPanel.SetActive(true);
        coinDisplay.SetActive(false);
        cupDisplay.SetActive(false);
    }

    public void EnableTeamSelectionPanel()
    {


        TeamSelectionPanel.SetActive(true);
        TeamSelectionPanelSwipeSelection.SetSwipeEnabled(true);

        coinDisplay.SetActive(true);
        cupDisplay.SetActive(true);

        // Brings the figures back from offscreen and lets the follower track again.
        playerHolder.transform.position = playerHolderOrigPosition;
        playerHolderFollowPositionScript.enabled = true;
		Singleton<CustomizationController>.Instance.ReapplyCurrentTeam(false, false);
    }

    public void EnableChapterSelectionPanel()
    {
        ChapterSelectionPanel.SetActive(true);
        ChapterSelectionPanelSwipeSelection.SetSwipeEnabled(true);
    }

    public void EnableLevelSelectionMenuPanel()
    {
        LevelSelectionPanel.SetActive(true);

        LevelSelectionPanelButtonSelection();
       // The panel is activated before collecting because GetComponentsInChildren without
       // includeInactive skips inactive objects. After the first entry, the cached array is kept.
       if (LevelSelectionButtons == null)
       {
            LevelSelectionButtons =
                LevelSelectionPanel.transform.FindChild("LevelButtons").GetComponentsInChildren<ButtonBase>();
        }
    }
}
