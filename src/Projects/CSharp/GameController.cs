/*
 * A persistent Unity singleton that owns the game's save data: it loads it at startup, fills
 * defaults for any missing section and writes the whole container back after most changes. Level
 * unlocks, per-level cups and times, chapter scores, achievements, outfits, coins and settings are
 * all read and changed in memory through this class, then persisted with WriteSaveGame. It also
 * acts as the callback target for the ad, billing, dialog and more-games managers: purchases add
 * coins or switch ads off, and ad visibility changes flow into camera borders and the static
 * OnResize event. Each frame it polls input, and in LateUpdate it compares the screen size with
 * the stored size to rebuild the banner and raise resize events. Most static helpers go through
 * the static instance, so they need Awake to have run first.
 */
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using galrerel;

public class GameController : MonoBehaviour, AdManager.Delegate, BillingManager.Delegate, DialogManager.Delegate, MoreGamesManager.Delegate
{
    /// <summary>
    /// Delegate types for the two static purchase events; they take no arguments, so subscribers
    /// learn only that a purchase failed or succeeded, not which item it was.
    /// </summary>
    new public delegate void BillingEvent();
    new public delegate void PlusBBillingEvent();

	public delegate void OnAdsDisableEvent();
	public delegate void OnResizeEvent();

	/// <summary>
	/// Raised by OnPurchaseFailure and OnPurchaseSuccess. DelegateNullRegistering assigns empty
	/// lambdas to both in Awake, so they can be invoked without a null check, but that assignment
	/// also replaces any handler subscribed before Awake.
	/// </summary>
	new public static event BillingEvent BillingOnPurchaseFailure;
	new public static event PlusBBillingEvent BillingOnPurchaseSuccess;

    /// <summary>
    /// These three events are invoked without a null check by ItemPurchaseAndRestore, ResizeGame,
    /// SetAdsVisible and CallResizePlayersInMenu, so at least one handler must be subscribed before
    /// those paths run.
    /// </summary>
    public static event OnAdsDisableEvent OnAdsDisable;
    public static event OnResizeEvent OnResize;
    public static event OnResizeEvent OnResizePlayersInMenu;
    
    public const int showShopAfterLevelCount = 5;

    /// <summary>
    /// Assigned by the first Awake; any later copy destroys itself. Every static helper in this
    /// class dereferences it.
    /// </summary>
    public static GameController instance;

    private GameState gameState;

    /// <summary>
    /// Static facade over the instance field, so it cannot be used until the singleton exists.
    /// </summary>
    public static GameState currentGameState
    {
        get
        {
            return instance.gameState;
        }
        set
        {
            instance.gameState = value;
        }
    }

    /// <summary>
    /// Nothing in this class changes it; while true it enables the default achievement registration
    /// in LoadSaveGame and the static achievement forwarders.
    /// </summary>
    private bool useAchievements = true;

    public static CustomizationController.Outfit myTeamOutfit;
    public static CustomizationController.Outfit enemyTeamOutfit;

    [HideInInspector]
    public string nextScene;
    /// <summary>
    /// Prefabs cloned at the scene root during Awake.
    /// </summary>
    [SerializeField]
    private GameObject[] instantiatedOnStart;
    /// <summary>
    /// Prefabs cloned as children of this object during Awake. Their array order matters, because
    /// Awake treats indexes 1, 2 and 3 specially.
    /// </summary>
    [SerializeField]
    private GameObject[] instantiatedOnStartAsChild;
    [SerializeField]
    private GameObject analyticsPopupPrefab;
    [SerializeField]
    public GameObject w8LiveTilePrefab;
    /// <summary>
    /// Returns the prefab reference assigned in the inspector, not a spawned instance.
    /// </summary>
    public static GameObject w8LiveTile
    {
        get { return instance.w8LiveTilePrefab; }
    }

    [SerializeField]
    private LoadFromWebController loadFromWebController;
    [SerializeField]
    private InterstitialController interstitialController;
    [SerializeField]
    private VirtualCurrencyController virtualCurrencyController;
    [SerializeField]
    private SocialGamingController socialGamingController;

    public bool usingKeyboardToControlMenu = false;
    /// <summary>
    /// When set, OnLevelWasLoaded forces levelChanged to true for the next load only and then
    /// clears it.
    /// </summary>
    public bool overrideLevelChanged = false;
    public bool levelChanged = false;
    public bool restartedLevel = false;
    
    public int shopScreenCounter = 0;
    public int levelPlayedSinceLastShopScreen = 0;
    
    /// <summary>
    /// Resolved once in Awake and used for every load and write.
    /// </summary>
    private string saveGamePath;
    /// <summary>
    /// The entire persistent state. Many getters dereference its sub-objects directly, so
    /// LoadSaveGame must have run (Awake calls it) before they are used.
    /// </summary>
    private SaveDataContainer currentSaveDataContainer;

    /// <summary>
    /// Replaces the purchase events with no-op handlers so the billing callbacks can invoke them
    /// unconditionally.
    /// </summary>
    private void DelegateNullRegistering()
    {
        BillingOnPurchaseFailure = () => { };
        BillingOnPurchaseSuccess = () => { };
    }
    
    public bool syncAvaillable { get; set; }
    /// <summary>
    /// Cached copies of the settings in the save container, filled in LoadSaveGame and kept in step
    /// by the Set...Enabled methods.
    /// </summary>
    public bool soundEnabled { get; private set; }
    public bool musicEnabled { get; private set; }
    public bool vibrationEnabled { get; private set; }

    /// <summary>
    /// False only when the reported OS version is within 0.1 of 20; computed at the end of Awake.
    /// </summary>
    public static bool canUseVibrationOnThisAndroidVersion { get; private set; }
    /// <summary>
    /// Cached from the settings at load; SetAdsAway can only switch it on.
    /// </summary>
    public bool adsAway { get; private set; }

    /// <summary>
    /// Levels per chapter; the unlock, score and cup loops run level ids from 1 up to this value.
    /// </summary>
    public int maxLevels = 10;

    public int currentChapter { get; set; }
    public int currentLevel { get; set; }
    
    /// <summary>
    /// Reads and writes the team directly in the save container; nothing reaches disk until a write
    /// such as SavePlayerTeam.
    /// </summary>
    public int currentTeam
    {
        get
        {
            return currentSaveDataContainer.playerSaveData.team;
        }
        set
        {
            currentSaveDataContainer.playerSaveData.team = value;
        }
    }
    
    public string mainMenuJumper { get; set; }
    
    public int unlockingChapter { get; set; }

    /// <summary>
    /// The setter only changes the in-memory value; callers follow it with SavePlayerCoins to
    /// persist.
    /// </summary>
    public int PlayerCoins
    {
        get
        {
            return currentSaveDataContainer.playerSaveData.coins <= int.MaxValue ? currentSaveDataContainer.playerSaveData.coins : int.MaxValue;
        }
        set
        {
            if (value <= int.MaxValue)
                currentSaveDataContainer.playerSaveData.coins = value;
            else
                currentSaveDataContainer.playerSaveData.coins = int.MaxValue;
        }
    }
    
    /// <summary>
    /// Holds the level ShowShopTeaser was asked to reach; it loads this level directly when every
    /// outfit is already owned.
    /// </summary>
    public string levelAfterShopScreen { get; private set; }

    public List<AchievementSaveData> AchievementData
    { 
        get { return currentSaveDataContainer.achievementList; }
        set { currentSaveDataContainer.achievementList = value; }
    }

    public string GetNextScene()
    {
        return nextScene;
    }

    /// <summary>
    /// Backed by enemyTeamID, which starts at -1 until something assigns it.
    /// </summary>
    public int EnemyTeamID
    {
        get
        {
            return enemyTeamID;
        }
        set
        {
            enemyTeamID = value;
        }
    }

    /// <summary>
    /// Runs once before the type is first used and builds the price table. Nine outfits get an
    /// entry, with DEFAULT free; GetOutfitCount returns this size.
    /// </summary>
    static GameController()
    {
        soundTimer = 0;
        iapAvailable = false;

        Dictionary<CustomizationController.Outfit, int> tmp_outfitPrices = new Dictionary<CustomizationController.Outfit, int>();
        tmp_outfitPrices.Add(CustomizationController.Outfit.DEFAULT,                    0);
        tmp_outfitPrices.Add(CustomizationController.Outfit.SECOND,                    1000);
        tmp_outfitPrices.Add(CustomizationController.Outfit.HAWAII,                    3000);
        tmp_outfitPrices.Add(CustomizationController.Outfit.SUIT,                      4000);
        tmp_outfitPrices.Add(CustomizationController.Outfit.BUNNY,                     6000);
        tmp_outfitPrices.Add(CustomizationController.Outfit.OKTOBERFEST,               9000);
        tmp_outfitPrices.Add(CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN,    7500);
        tmp_outfitPrices.Add(CustomizationController.Outfit.HELLOWEEN_MUMMY,           7500);
        tmp_outfitPrices.Add(CustomizationController.Outfit.HELLOWEEN_SKELETON,        7500);
        
        outfitPrices = tmp_outfitPrices;
    }

    private int enemyTeamID = -1;

    public static float soundTimer;

    private static Dictionary<CustomizationController.Outfit, int> outfitPrices;

    /// <summary>
    /// Looks the outfit up in the table built by the static constructor.
    /// </summary>
    static public int GetOutFitPrice(CustomizationController.Outfit outfit)
    {
        int tmp_price = -1;
        
        outfitPrices.TryGetValue(outfit, out tmp_price);
        if (tmp_price == -1)
            Debug.LogError("No price for '" + outfit.ToString() + "' found.");

        return tmp_price;
    }

    /// <summary>
    /// Nine with the table above; ShowShopTeaser uses it as the range of outfit indexes to check.
    /// </summary>
    static public int GetOutfitCount()
    {
        return outfitPrices.Count;
    }

    static public void ChangeViewState(WindowsViewStates viewState)
    {
	    W8SnapView.SetSnapState(viewState);
    }

    private bool isApplicationOutOfFocus = false;
    private int oldHeightInPix = 0;
    private int oldWidthInPix = 0;

    /// <summary>
    /// Cup totals per chapter, with index 0 holding chapter 1. Sized to maxChapters in Awake and
    /// refreshed by UpdateCupVars after every SaveLevel.
    /// </summary>
    public int[] chapterCups;
    public int maxChapters { get; private set; }

    /// <summary>
    /// Only two values are mapped: 1 selects item index 2 and 2 selects -1. Any other value leaves
    /// the previous index. OnRemoveAdButtonPressed passes 2.
    /// </summary>
    static public void SetScrollToItemCoinShop(int _number)
    {
        switch (_number)
        {
            case 1: instance.scrollToItemIndex = 2;  break;
            case 2: instance.scrollToItemIndex = -1; break;
        }
    }
    static public int GetScrollToItemCoinShop()
    {
        return instance.scrollToItemIndex;
    }

    /// <summary>
    /// Starts at 2, the same index that option 1 selects.
    /// </summary>
    private int scrollToItemIndex = 2;

    /// <summary>
    /// Order matters here: maxChapters must be set and the save loaded before chapterCups is
    /// allocated and UpdateCupVars reads level records.
    /// </summary>
    void Awake()
    {
        // A second controller arriving with a later scene destroys its own GameObject and returns
        // before any setup, so the events and state of the first are left untouched.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
            return;
        }

        DelegateNullRegistering();

        DebugTORDALOR.Log("GAMECONTROLLER");

        // Seeds the size that CheckGameResize compares against, so the first LateUpdate does not
        // treat startup as a resize.
        oldWidthInPix = Screen.width;
        oldHeightInPix = Screen.height;

        currentGameState = GameState.MENU;

        
        maxChapters = 10;
        
        Application.runInBackground = false;

        StopAllCoroutines();
        saveGamePath = SoccerUtilities.GetSaveGamePath();
        LoadSaveGame();
        
        // Allocated after maxChapters is set to 10, so UpdateCupVars fills ten entries.
        chapterCups = new int[maxChapters];
        UpdateCupVars();

        GameCenterManager.init();

        foreach (GameObject goParent in instantiatedOnStart)
        {
            Instantiate(goParent);            
        }

        // Index 1 gets its spinner initialised, index 2 is parked at x = -10000, and index 3 keeps
        // this object's x and y with z = -8.62.
        for (int i = 0; i < instantiatedOnStartAsChild.Length; i++)
        {
            GameObject go = Instantiate(instantiatedOnStartAsChild[i],transform.position, Quaternion.identity) as GameObject;
            go.transform.parent = transform;
            if (i == 1)
            {
                go.GetComponent<SpinnerDisplayLoading>().Init();
            }
            else if (i == 2)
            {
                go.transform.position = new Vector3(-10000, 0, 0);
            }
            else if (i == 3)
            {
                go.transform.position = new Vector3(transform.position.x, transform.position.y, -8.62f);
            }
        }

        SetTargetFrameRates();

        InputManager.Setup();
        Language.Load("Data/Languages/Strings");
        BackendInit.Init(this);

        LevelController.shuffleOpponentTeam = true;
        syncAvaillable = true;

        InitButtonHolders();

		loadFromWebController.Init();
		socialGamingController.Init();

		LoadFromWebController.StartLoadInformationFromWeb(LoadFromWebController.CallType.DownloadableContent);

        // Vibration is turned off only for an OS version reported as roughly 20: with the 0.1
        // tolerance, 20.05 disables it while 21 does not.
        AndroidAPIVersion = Platform.Instance.GetOSVersion();
        canUseVibrationOnThisAndroidVersion = !SoccerUtilities.IsApproximatelyEqual(AndroidAPIVersion, 20f, 0.1f);
    }

    /// <summary>
    /// A zero reward skips the write. Any other amount, negative included, changes coins and saves.
    /// </summary>
    public static void RecieveInterstitialReward(int reward)
    {
        if(reward != 0)
        {
            instance.PlayerCoins += reward;
            instance.SavePlayerCoins();
        }
    }

	public static void InitInterstitialController()
	{
		instance.interstitialController.Init();
	}
	
	public static void InitVirtualCurrencyController()
	{
		instance.virtualCurrencyController.Init();
	}

	/// <summary>
	/// Runs the social login at most once per save. The flag is written to disk before the login
	/// call, so the prompt is not repeated even when login fails.
	/// </summary>
	public void CheckLoginOnStart()
	{
		if(!currentSaveDataContainer.settingsSaveData.askedForGPGSLogin)
		{
			currentSaveDataContainer.settingsSaveData.askedForGPGSLogin = true;
			WriteSaveGame();
			SocialGamingController.LogIntoSocialGaming();
		}
	}	
	
	/// <summary>
	/// Replaces the stored object entirely; LoadSaveGame copies its values back into the
	/// InterstitialController statics on the next start.
	/// </summary>
	public static void WriteLastInterstitialInformationToSavegame(InterstitialInformation inf_obj)
    {
        instance.currentSaveDataContainer.interstitialInformationData = inf_obj;
        instance.WriteSaveGame();
    }
	
	public static void WriteLastOfferwallInformationToSavegame(OfferwallInformation inf_obj)
    {
        instance.currentSaveDataContainer.offerwallInformationData = inf_obj;
        instance.WriteSaveGame();
    }

    /// <summary>
    /// The null check covers scenes that registered no button holders. Called from Awake and after
    /// each level load.
    /// </summary>
    void InitButtonHolders()
    {
        if (ButtonHolderReferences.buttonHoldersInScene == null)
            return;

        for (int i = 0; i < ButtonHolderReferences.buttonHoldersInScene.Length; i++)
        {
            ButtonHolderReferences.buttonHoldersInScene[i].Init();
        }
    }

    /// <summary>
    /// Sound stays blocked until soundTimer, advanced by SoccerUtilities.iDT, passes 0.5; after
    /// that soundAllowed is set true every frame.
    /// </summary>
    void Update()
    {
        InputManager.Update();

        if(soundTimer <= 0.5f)
        {
            soundTimer += SoccerUtilities.iDT;
        }
        else
        {
            PersistentData.soundAllowed = true;
        }
    }

    void LateUpdate()
    {
        CheckGameResize();
    }

    /// <summary>
    /// Skipped while snapped. The stored size changes only inside ResizeGame, so a size change seen
    /// while snapped is picked up once the view is unsnapped.
    /// </summary>
    private void CheckGameResize()
    {
        if (SnapView.currentlySnapped)
            return;

        if (oldHeightInPix != Screen.height || oldWidthInPix != Screen.width)
        {
            ResizeGame();
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        isApplicationOutOfFocus = !focusStatus;
    }

    private void ResizeGame()
    {
        // Returning before the stored size is updated makes CheckGameResize retry every LateUpdate
        // until focus returns.
        if (isApplicationOutOfFocus)
            return;

        oldWidthInPix = Screen.width;
        oldHeightInPix = Screen.height;

        if (currentGameState == GameState.INGAME)
        {
            NormalCamera.ApplyNewScreenBorders();
        }

        // Unless ads were removed, the banner is disposed and rebuilt by InitAd so it fits the new
        // size. OnResize is raised after that, so listeners run after the ad is recreated.
        if (!adsAway)
        {
            AdManager.Instance.Dispose();
            InitAd();
        }

        OnResize();
    }

    public static void CallResizePlayersInMenu()
    {
        DebugTORDALOR.Log("Resize Players in Menu");
        OnResizePlayersInMenu();
    }

	void OnDisable()
	{
	}

    /// <summary>
    /// Mobile players are capped at 60 fps; every other platform asks for 300.
    /// </summary>
    private void SetTargetFrameRates()
    {
        int framerate;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                framerate = 60;
                break;

            default:
                framerate = 300;
                break;
        }
        Application.targetFrameRate = framerate;
    }
    /// <summary>
    /// Handles three cases. An override forces levelChanged and leaves ads and opponent shuffling
    /// alone. Reloading the level recorded last keeps the opponent team and shows ads again. Any
    /// other level marks a change and reshuffles opponents; a non-loading scene is remembered as
    /// lastLoadedLevel and gets ads, while the loading screen hides them.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        currentGameState = GameState.MENU;
        OverlayController.SetOverlayEnabled(false);
        System.GC.Collect();
        Audio.ClearAll();
        if (overrideLevelChanged)
        {
            levelChanged = true;
        }
        else if (Application.loadedLevel == PersistentData.lastLoadedLevel)
        {
            levelChanged = false;
            LevelController.shuffleOpponentTeam = false;
            QueryLoadAdsAfterLoadingScreen();
        }
        else {
            levelChanged = true;
            if (Application.loadedLevelName != "LoadingScreen")
            {
                QueryLoadAdsAfterLoadingScreen();
                PersistentData.lastLoadedLevel = Application.loadedLevel;
            }
            else
            {
                SetAdsVisible(false);
            }
            LevelController.shuffleOpponentTeam = true;
        }


        // Cleared here so the override applies to one load only.
        overrideLevelChanged = false;

        InitButtonHolders();
    }

    /// <summary>
    /// Shows ads one second after the load. Invoke resolves the method by its name string, so
    /// renaming ShowAdsAfterLoadingScreen would stop this call without a compile error.
    /// </summary>
    private void QueryLoadAdsAfterLoadingScreen()
    {
        Invoke("ShowAdsAfterLoadingScreen", 1f);
    }

    /// <summary>
    /// Ads become visible unless they were bought away.
    /// </summary>
    void ShowAdsAfterLoadingScreen()
    {
        SetAdsVisible(!adsAway);
    }

    void CheckAllCamsForAds()
    {
        CameraAdCheck[] cams = FindObjectsOfType<CameraAdCheck>();
        for (int i = 0; i < cams.Length; i++)
        {
            cams[i].CheckForAdAndResize();
        }
    }

    /// <summary>
    /// Hides ads when deactivating and passes the same flag to every CameraAdCheck in the scene.
    /// </summary>
    public void SetDeactivateAdsOnSnapView(bool adsDeactivate)
    {
        SetAdsVisible(!adsDeactivate);

        CameraAdCheck[] cams = FindObjectsOfType<CameraAdCheck>();
        for (int i = 0; i < cams.Length; i++)
        {
            cams[i].SetDeactivateAdsOnSnapView(adsDeactivate);
        }
    }

    /// <summary>
    /// Always leaves a complete container. A null load result becomes an empty container, each
    /// missing section gets defaults, the known achievements are registered, one score entry is
    /// ensured per chapter, and the result is written back.
    /// </summary>
    public void LoadSaveGame()
    {
        currentSaveDataContainer = SaveDataController.Instance.Load(saveGamePath);

        if (currentSaveDataContainer == null)
        {
            currentSaveDataContainer = new SaveDataContainer();
        }

        // Ensures chapter 1 level 1 exists; UnlockLevel does nothing when it is already present.
        UnlockLevel(1, 1);

        if (currentSaveDataContainer.playerSaveData == null)
        {
            currentSaveDataContainer.playerSaveData = new PlayerSaveData();
            currentSaveDataContainer.playerSaveData.coins = 0;
            currentSaveDataContainer.playerSaveData.team = 1;
        }

        if (currentSaveDataContainer.settingsSaveData == null)
        {
            currentSaveDataContainer.settingsSaveData = new SettingsSaveData();
            currentSaveDataContainer.settingsSaveData.musicEnabled = true;
            currentSaveDataContainer.settingsSaveData.soundEnabled = true;
            currentSaveDataContainer.settingsSaveData.vibrationEnabled = true;
            currentSaveDataContainer.settingsSaveData.askedForAnalytics = false;
            currentSaveDataContainer.settingsSaveData.adsAway = false;

            adsAway =           false;
            musicEnabled =      true;
            soundEnabled =      true;
            vibrationEnabled =  true;
        }
        else
        {
            musicEnabled =      currentSaveDataContainer.settingsSaveData.musicEnabled;
            soundEnabled =      currentSaveDataContainer.settingsSaveData.soundEnabled;
            vibrationEnabled =  currentSaveDataContainer.settingsSaveData.vibrationEnabled;
            adsAway =           currentSaveDataContainer.settingsSaveData.adsAway;
        }
        
        // Syncs in both directions: a new save takes InterstitialController's current static
        // weights, while an existing save overwrites those statics with its stored values.
        if (currentSaveDataContainer.interstitialInformationData == null)
        {
            currentSaveDataContainer.interstitialInformationData = new InterstitialInformation();
            currentSaveDataContainer.interstitialInformationData.admob_weight = InterstitialController.weightAdmob;
            currentSaveDataContainer.interstitialInformationData.chartboost_weight = InterstitialController.weightChartboost;
            currentSaveDataContainer.interstitialInformationData.show_after_level_value = InterstitialController.showAfterLevelValue;
        }
        else
        {
            InterstitialController.weightAdmob = currentSaveDataContainer.interstitialInformationData.admob_weight;
            InterstitialController.weightChartboost = currentSaveDataContainer.interstitialInformationData.chartboost_weight;
            InterstitialController.showAfterLevelValue = currentSaveDataContainer.interstitialInformationData.show_after_level_value;
        }
        
        // Same two-way sync for the VirtualCurrencyController weights.
        if (currentSaveDataContainer.offerwallInformationData == null)
        {
            currentSaveDataContainer.offerwallInformationData = new OfferwallInformation();
            currentSaveDataContainer.offerwallInformationData.sponsorpay_weigth = VirtualCurrencyController.weightSponsorpay;
            currentSaveDataContainer.offerwallInformationData.supersonic_weight = VirtualCurrencyController.weightSupersonic;
        }
        else
        {
            VirtualCurrencyController.weightSponsorpay = currentSaveDataContainer.offerwallInformationData.sponsorpay_weigth;
            VirtualCurrencyController.weightSupersonic = currentSaveDataContainer.offerwallInformationData.supersonic_weight;
        }

        // Each call passes writeSaveGame false to avoid one write per achievement; the single
        // WriteSaveGame at the end persists them all. With progress 0, missing IDs are added, and
        // existing ones get their goal refreshed without progress going up.
        if (useAchievements)
        {
            UpdateAchievement("ownrules", 0f, 5f, false);
            UpdateAchievement("fightbullies", 0f, 10f, false);


            UpdateAchievement("mindthegap", 0f, 1, false);
            UpdateAchievement("newcomer", 0f, 1f, false);
            UpdateAchievement("hobbykicker", 0f, 1f, false);
            UpdateAchievement("amateurfootballer", 0f, 1f, false);
            UpdateAchievement("prosoccerplayer", 0, 1, false);
            UpdateAchievement("soccermaster", 0f, 1f, false);
            UpdateAchievement("soccerchampion", 0f, 1f, false);
            UpdateAchievement("soccercelebrity", 0f, 1f, false);
            UpdateAchievement("socceridol", 0f, 1f, false);
            UpdateAchievement("soccerking", 0f, 1f, false);
            UpdateAchievement("soccergod", 0f, 1f, false);
            UpdateAchievement("luckystrike", 0f, 1f, false);
            UpdateAchievement("99problems", 0f, 99f, false);
            UpdateAchievement("topscorer", 0f, 100f, false);
            UpdateAchievement("neat", 0f, 30f, false);
            UpdateAchievement("nice", 0f, 30f, false);
            UpdateAchievement("great", 0f, 30f, false);
            UpdateAchievement("awesome", 0f, 30f, false);
            UpdateAchievement("super", 0f, 30f, false);
            UpdateAchievement("wow", 0f, 30f, false);
            UpdateAchievement("impressive", 0f, 30f, false);
            UpdateAchievement("sensational", 0f, 30f, false);
            UpdateAchievement("heroic", 0f, 30f, false);
            UpdateAchievement("epic", 0f, 30f, false);
            UpdateAchievement("worldchampion", 0f, 210f, false);
            UpdateAchievement("universechampion", 0f, 300f, false);
        }

        // Adds a zero score entry for each chapter from 1 to maxChapters that has none, so older
        // saves are completed.
        for (int i = 1; i<= maxChapters; i++)
        {
            if(!currentSaveDataContainer.chapterScoreData.Exists(chapter => chapter.chapter == i))
            {
                ChapterScoreData data = new ChapterScoreData();
                data.chapter = i;
                data.score = 0;
                currentSaveDataContainer.chapterScoreData.Add(data);
            }
        }


        WriteSaveGame();
    }

    /// <summary>
    /// Returns null when no entry has that chapter; LoadSaveGame creates entries for chapters 1 to
    /// maxChapters.
    /// </summary>
    public ChapterScoreData GetChapterSet(int _chapter)
    {
        return currentSaveDataContainer.chapterScoreData.Find(chapter => chapter.chapter == _chapter);
    }

    /// <summary>
    /// Sums each level's time multiplied by 100 and rounded, over levels 1 to maxLevels; levels
    /// without a record add 0. For example, times 12.34 and 8.5 give 1234 + 850 = 2084.
    /// </summary>
    public int ChapterAllScore(int _chapter)
    {
        int allTime = 0;
        for(int m = 1; m <= instance.maxLevels; m++)
        {
            int score = Mathf.RoundToInt(instance.GetTime(_chapter, m)*100);
            allTime = allTime + score;
        }

        return allTime;
    }

    /// <summary>
    /// Keeps the higher of the stored and recomputed score, so a chapter score never drops here;
    /// UpdateScoresInChapterX overwrites it unconditionally instead.
    /// </summary>
    public void UpdateScoresInSaveGame(bool writeSavegame = false)
    {
        for (int i = 1; i <= maxChapters; i++)
        {
            ChapterScoreData data = GetChapterSet(i);
            int allTime = ChapterAllScore(i);
            if (data.score < allTime)
                data.score = allTime;
        }

        if (writeSavegame)
            WriteSaveGame();
    }

    public void UpdateScoresInChapterX(int _chapter, bool writeSavegame = false)
    {
        ChapterScoreData data = GetChapterSet(_chapter);
        data.score = ChapterAllScore(_chapter);
        
        if (writeSavegame)
            WriteSaveGame();
    }

    public bool GetAskedForAnalytics()
    {
        return currentSaveDataContainer.settingsSaveData.askedForAnalytics;
    }

    public bool GetAnalyticsEnabled()
    {
        return currentSaveDataContainer.settingsSaveData.analyticsEnabled;
    }

    /// <summary>
    /// Shows the analytics popup until askedForAnalytics is set; this method does not set the flag
    /// itself.
    /// </summary>
    public void RequestAnalyticsPermission()
    {
        if (currentSaveDataContainer.settingsSaveData.askedForAnalytics)
            return;
        
        MenuControllerParent.currentMenuController.ShowPopup( MenuControllerParent.MenuPopup.ANALYTICS, true);
    }

    /// <summary>
    /// Walks outfit indexes 0 to count-1. Index 1 is checked against the current team and every
    /// other index against team 0, matching how IsOutfitUnlocked stores them. The first outfit not
    /// owned loads the shop scene; if all are owned, it goes straight to nextLevel.
    /// </summary>
    public void ShowShopTeaser(string nextLevel)
    {
        levelAfterShopScreen = nextLevel;
        
        int team = -1;

        for (int i = 0; i < GetOutfitCount(); i++)
        {
            if (i == 1)
                team = instance.currentTeam;
            else
                team = 0;

            if (!instance.IsOutfitUnlocked(team, i))
            {
                DebugTORDALOR.Log("Loading shop screen");
                SoccerUtilities.LoadLevel("ShopPopupScreen");
                return;
            }
        }

        DebugTORDALOR.Log("Loading level after lock screen directly");
        SoccerUtilities.LoadLevel(levelAfterShopScreen);
    }

    public void SetAnalyticsEnabled(bool enabled)
    {
        currentSaveDataContainer.settingsSaveData.analyticsEnabled = enabled;
    }

    public void SetAnalyticsAsked(bool enabled)
    {
        currentSaveDataContainer.settingsSaveData.askedForAnalytics = enabled;
    }

    /// <summary>
    /// Counts entries whose progress exactly equals their goal; UpdateAchievement clamps progress
    /// to the goal when updating, which keeps completed entries equal.
    /// </summary>
    public int GetUnlockedAchievementsCount()
    {
        int unlockedAchievements = 0;

        foreach (AchievementSaveData ach in currentSaveDataContainer.achievementList)
        {
            if (ach.Progress == ach.Goal)
                unlockedAchievements++;
        }
        return unlockedAchievements;
    }

    public void UpdateAchievement(string nID, float nProgress, float nGoal, bool writeSaveGame = true)
    {
        // While in game with a game time of zero or less, the five listed achievements are ignored
        // entirely.
        if (currentGameState == GameState.INGAME && LevelInformation.instance.GetGametimeSeconds() <= 0)
        {
			if (nID == "99problems" || nID == "mindthegap" || nID == "fightbullies" || nID == "ownrules" || nID == "luckystrike")
			{
				return;
			}
        }


        // An entry is updated only when it is behind nProgress or has a different goal; an
        // up-to-date entry falls through to the optional write.
        if (currentSaveDataContainer.achievementList.Exists(ach => ach.ID == nID && (ach.Progress < nProgress || ach.Goal != nGoal)))
        {
            AchievementSaveData data = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);
            // A completed worldchampion has its progress moved to the new goal first, so raising
            // the goal keeps it complete: 210/210 with a new goal of 300 becomes 300/300.
            if (data.ID == "worldchampion" && data.Progress == data.Goal)
            {
                data.Progress = nGoal;
            }
            if (nProgress > data.Progress)
            {
                data.Progress = nProgress;
            }
            data.Goal = nGoal;

            // Lowering a goal caps stored progress, so 25/30 updated with goal 10 becomes 10/10.
            if (data.Progress > nGoal)
            {
                data.Progress = nGoal;
            }
        }
        else if (!currentSaveDataContainer.achievementList.Exists(ach => ach.ID == nID))
        {
            AchievementSaveData data = new AchievementSaveData(nID, nProgress, nGoal);
            currentSaveDataContainer.achievementList.Add(data);
        }

        if (writeSaveGame)
            WriteSaveGame();
    }

    /// <summary>
    /// Outfit 1 is stored per team; all other outfits are looked up under team ID 0, so the team
    /// argument matters only for outfit 1. UnlockOutfit stores under whatever team it receives, so
    /// shared outfits must be unlocked with team 0 to be found here. Returns false when the team
    /// has no record.
    /// </summary>
    public bool IsOutfitUnlocked(int team, int outfit)
    {
        CostumeSaveData csd = null;
        TeamSaveData tsd;
        
        if (outfit == 1)
        {
            tsd = instance.currentSaveDataContainer.teamData.Find(teamSaveData => teamSaveData.ID == team);
        }
        else
            tsd = instance.currentSaveDataContainer.teamData.Find(teamSaveData => teamSaveData.ID == 0);

        if (tsd != null)
        {
            csd = tsd.boughtCostumes.Find(costumeData => costumeData.id == outfit);
        }

        return (csd == null ? false : true);
    }

    /// <summary>
    /// A ball with no record counts as not used.
    /// </summary>
    static public bool WasBallAlreadyUsed(int ballId)
    {
        BallUsedForFreeSaveData ballSaveData = instance.currentSaveDataContainer.ballUsedList.Find(bsd => bsd.ID == ballId);

        if (ballSaveData != null)
        {
            return ballSaveData.isUsed;
        }

        return (false);
    }

    /// <summary>
    /// An existing record is changed in memory only, while a new record is also written to disk at
    /// once.
    /// </summary>
    static public void SetBallUsedForFree(int ballId)
    {
        BallUsedForFreeSaveData ballSaveData = instance.currentSaveDataContainer.ballUsedList.Find(bsd => bsd.ID == ballId);

        if (ballSaveData != null)
        {
            ballSaveData.isUsed = true;
        }
        else
        {
            BallUsedForFreeSaveData ballData = new BallUsedForFreeSaveData(ballId, true);
            instance.currentSaveDataContainer.ballUsedList.Add(ballData);
            instance.WriteSaveGame();
        }
    }

    /// <summary>
    /// Returns the live list, so a caller's changes go into the save on the next write.
    /// </summary>
    public List<TutorialSaveData> GetTutorialSaveData()
    {
        return currentSaveDataContainer.tutorialData;
    }

    public List<BallUsedForFreeSaveData> GetBallUsedSaveData()
    {
        return currentSaveDataContainer.ballUsedList;
    }

    public float GetAchievementProgress(string nID)
    {
        AchievementSaveData data = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);

        if (data != null)
            return data.Progress;
        else
            return 0;
    }

    public float GetAchievementGoal(string nID)
    {
        AchievementSaveData data = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);
        
        if (data != null)
            return data.Goal;
        else
            return 0;
    }

    /// <summary>
    /// Writes only when the ID exists and the progress differs. Unlike UpdateAchievement, it can
    /// lower progress and does not clamp it to the goal.
    /// </summary>
    static public void SaveAchievementProgress(string nID, float nProgress)
    {
        AchievementSaveData data = instance.currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);

        if (data != null && data.Progress != nProgress)
        {
            data.Progress = nProgress;
            instance.WriteSaveGame();
        }
    }

    /// <summary>
    /// A level counts as unlocked when any record for it exists, whatever its cups or time.
    /// </summary>
    public bool CheckLevelUnlockStatus(int _chapter, int _id)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == _id);
    }

    /// <summary>
    /// New records start with 0 cups and time 0, which IsLevelCompleted treats as not completed.
    /// </summary>
    public void UnlockLevel(int _chapter, int _id, bool writeSaveGame = true)
    {
        if (!CheckLevelUnlockStatus(_chapter, _id))
        {
            LevelSaveData data = new LevelSaveData();
            data.chapter = _chapter;
            data.id = _id;
            data.cups = 0;
            data.time = 0;

            currentSaveDataContainer.levelSaveData.Add(data);

            if (writeSaveGame)
                WriteSaveGame();
        }
    }

    /// <summary>
    /// Stops at maxLevels and never opens the next chapter.
    /// </summary>
    public void UnlockNextLevel()
    {
        if (currentLevel < maxLevels)
        {
            UnlockLevel(currentChapter, currentLevel + 1, true);
        }
    }

    /// <summary>
    /// A chapter counts as unlocked when its level 1 has a record.
    /// </summary>
    public bool CheckChapterUnlockStatus(int _chapter)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == 1);
    }

    /// <summary>
    /// Returns the level before the first gap: 0 when level 1 is locked and -1 when all maxLevels
    /// are unlocked. For example, levels 1 to 3 unlocked gives 3, and all ten gives -1.
    /// </summary>
    public int GetLastUnlockedLevel(int _chapter)
    {
        for (int i = 1; i <= maxLevels; i++)
        {
            if (!CheckLevelUnlockStatus(_chapter, i))
            {
                return i-1;
            }
        }
        return(-1);
    }

    public bool IsLevelCompleted(int _chapter, int _level)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == _level && lvl.time != 0);
    }

    /// <summary>
    /// Counts consecutive unlocked chapters from 1: chapters 1, 2 and 4 unlocked gives 2, and all
    /// unlocked gives maxChapters.
    /// </summary>
    public int GetLastUnlockedChapter()
    {
        for (int i = 1; i <= maxChapters; i++)
        {
            if (!CheckChapterUnlockStatus(i))
            {
                return i - 1;
            }
        }
        return maxChapters;
    }

    /// <summary>
    /// For each chapter up to _maxChapter: if some levels are unlocked, the next level gets a
    /// record with 0 cups and time. If the chapter is fully unlocked, the following chapter is
    /// locked, and i is below _maxChapter, that following chapter's level 1 is created. Each
    /// SaveLevel writes, and there is one more write at the end.
    /// </summary>
    public void UnlockAfterhighscoreSync(int _maxChapter)
    {
        for (int i = 1; i <= _maxChapter; i++)
        {
            int lastLevel = GetLastUnlockedLevel(i);
            if(lastLevel > 0)
            {
                SaveLevel(i, lastLevel + 1, 0, 0);
            }
            else if( lastLevel == -1 && !CheckChapterUnlockStatus(i+1) && i < _maxChapter)
            {
                SaveLevel(i+1, 1, 0, 0);
            }
        }
        WriteSaveGame();
    }

    /// <summary>
    /// Replaces any existing record rather than merging, so the cups and time passed in overwrite
    /// earlier ones even when lower. It then writes and refreshes the cached cup totals.
    /// </summary>
    public void SaveLevel(int _chapter, int _id, int _cups, float _time)
    {
            if (CheckLevelUnlockStatus(_chapter, _id))
            {
                RemoveSavedLevel(_chapter, _id);
            }

            LevelSaveData data = new LevelSaveData();
            data.chapter = _chapter;
            data.id = _id;
            data.cups = _cups;
            data.time = _time;

        currentSaveDataContainer.levelSaveData.Add(data);
            WriteSaveGame();

            UpdateCupVars();
    }

    /// <summary>
    /// allCups and chapterCups are cached values; in this class they are refreshed only in Awake
    /// and after SaveLevel.
    /// </summary>
    void UpdateCupVars()
    {
        instance.allCups = GetAllCups();

        for (int i = 0; i < chapterCups.Length; i++)
        {
            chapterCups[i] = GetChapterCups(i + 1);
        }
    }
    
    public int allCups { get; private set; }

    public void RemoveSavedLevel(int _chapter, int _id)
    {
        LevelSaveData data = currentSaveDataContainer.levelSaveData.Find(lvl => lvl.chapter == _chapter && lvl.id == _id);

        currentSaveDataContainer.levelSaveData.Remove(data);
    }

    public int GetCups(int _chapter, int _id)
    {
        LevelSaveData data = currentSaveDataContainer.levelSaveData.Find(lvl => lvl.chapter == _chapter && lvl.id == _id);

        if (data != null)
            return data.cups;
        else
            return 0;
    }

    /// <summary>
    /// Sums cups over level ids 0 to maxLevels; ids without a record add 0.
    /// </summary>
    int GetChapterCups(int chapter)
    {
        int cups;
        cups = 0;
        for (int l = 0; l <= maxLevels; l++)
        {
            cups = cups + instance.GetCups(chapter, l);
        }
        return cups;
    }

    /// <summary>
    /// Sums cups over every chapter 0 to maxChapters and level 0 to maxLevels pair. Each lookup is
    /// a linear search of the level list, so with the defaults this is 11 × 11 = 121 searches.
    /// </summary>
    public int GetAllCups()
    {
        int cups = 0;

        for (int l = 0; l <= maxLevels; l++)
        {
            for (int k = 0; k <= maxChapters; k++)
            {
                cups = cups + instance.GetCups(k, l);

            }
        }
        return cups;
    }

    /// <summary>
    /// Writes even when no record exists, in which case the saved data is unchanged.
    /// </summary>
    public void SetScoreTime(int _chapter, int _id, float _score)
    {
        LevelSaveData data = currentSaveDataContainer.levelSaveData.Find(lvl => lvl.chapter == _chapter && lvl.id == _id);

        if (data != null)
        {
            data.time = _score;
        }
        WriteSaveGame();
    }

    /// <summary>
    /// Returns 0 both for a missing level and for an unlocked, unplayed one.
    /// </summary>
    public float GetTime(int _chapter, int _id)
    {
        LevelSaveData data = currentSaveDataContainer.levelSaveData.Find(lvl => lvl.chapter == _chapter && lvl.id == _id);

        if (data != null)
        {
            return data.time;
        }
        return 0f;
    }

    /// <summary>
    /// The team and coin setters only change memory; these two methods persist the whole container.
    /// </summary>
    public void SavePlayerTeam()
    {
        WriteSaveGame();
    }

    public void SavePlayerCoins()
    {
        WriteSaveGame();
    }

    /// <summary>
    /// Keeps the cached flag and the saved setting together and writes immediately, as do the two
    /// setters below.
    /// </summary>
    public void SetMusicEnabled(bool state)
    {
        musicEnabled = state;
        currentSaveDataContainer.settingsSaveData.musicEnabled = state;
        WriteSaveGame();
    }

    public void SetSoundEnabled(bool state)
    {
        soundEnabled = state;
        currentSaveDataContainer.settingsSaveData.soundEnabled = state;
        WriteSaveGame();
    }

    public void SetVibrationEnabled(bool state)
    {
        vibrationEnabled = state;
        currentSaveDataContainer.settingsSaveData.vibrationEnabled = state;
        WriteSaveGame();
    }

    static public void InstLivetile()
    {
    }

    /// <summary>
    /// Only turning ads off is handled; passing false does nothing. The banner is hidden and
    /// disposed before the flag is stored and saved.
    /// </summary>
    public void SetAdsAway(bool state)
    {
        if (state)
        {
            SetAdsVisible(false);
            AdManager.Instance.Dispose();

            adsAway = state;
            currentSaveDataContainer.settingsSaveData.adsAway = true;
            WriteSaveGame();
        }
    }

    public bool GetAdsAwayStatus()
    {
        return (currentSaveDataContainer.settingsSaveData.adsAway);
    }

    public bool GetLikedUsStatus
    {
        get { return (currentSaveDataContainer.settingsSaveData.likedUs); }
    }

    /// <summary>
    /// Only true is stored.
    /// </summary>
    public void SetLikedUs(bool _value)
    {
        if (_value == true)
        {
            currentSaveDataContainer.settingsSaveData.likedUs = _value;
            WriteSaveGame();
        }
    }

    /// <summary>
    /// Logs the press, marks the like, opens the page, grants 100 coins, saves, and resets
    /// ExtraTimeController's counter.
    /// </summary>
    static public void FacebookLikedUs()
    {
        AnalyticsManager.Instance.LogEvent("LIKE_US_ON_FACEBOOK_BUTTON_PRESSED");
        instance.SetLikedUs(true);
        Application.OpenURL("https://www.facebook.com/examplegamestudio");
        instance.PlayerCoins += 100;
        instance.SavePlayerCoins();
        ExtraTimeController.ResetCounter();
    }


    public bool AnalyticsUsedGamePad
    {
        get { return (currentSaveDataContainer.playerSaveData.usedGamepad); }
        set { currentSaveDataContainer.playerSaveData.usedGamepad = value; }
    }

    /// <summary>
    /// Every persisting method ends here, and the full container is saved on each call.
    /// </summary>
    public void WriteSaveGame()
    {
        SaveDataController.Instance.Save(currentSaveDataContainer, saveGamePath);
    }
    
    /// <summary>
    /// Configures the banner module's backend keys, registers this controller as its delegate and
    /// initialises it. Only when no ad is visible yet does it request one, show it and cache its
    /// height.
    /// </summary>
    static public void InitAd()
    {
        AdManager.Instance.CreateModule("MyAds01", "admob");
        AdManager.Instance.SetBackendData("MyAds01", "admob.banner.id", "ADMOB_BANNER_UNIT_ID_PLACEHOLDER");
        AdManager.Instance.SetBackendData("MyAds01", "admob.leaderboard.id", "ADMOB_BANNER_UNIT_ID_PLACEHOLDER");
        AdManager.Instance.SetBackendData("MyAds01", "admob.border.enabled", "true");
        AdManager.Instance.SetBackendData("MyAds01", "admob.border.colorARGB", "0xFF000000");
        AdManager.Instance.SetBackendData("MyAds01", "admob.debug.logs", "false");
        AdManager.Instance.AddDelegate(instance);
        AdManager.Instance.Init();

        if(!AdManager.Instance.GetAdVisibility())
        {
            AdManager.Instance.RequestAd();
        
            SetAdsVisible(true);

            instance.adHeight = AdManager.Instance.GetAdDimension().y;
        }
    }

    /// <summary>
    /// Does nothing unless useAchievements is set; the two static methods below follow the same
    /// rule.
    /// </summary>
    static public void UpdateLocalAchievementProgress(string _achievementName, float _progressData)
    {
        if (instance.useAchievements)
            AchievementsController.instance.UpdateLocalAchievementProgress(_achievementName, _progressData);
    }

    static public void UpdateLocalAchievementProgressDirect(string _achievementName, float _directProgress)
    {
        if (instance.useAchievements)
            AchievementsController.instance.UpdateLocalAchievementProgressDirect(_achievementName, _directProgress);
    }
    
    static public void SaveAchievementsToSaveGame()
    {
        if (instance.useAchievements)
        AchievementsController.SaveAchievementsToSaveGame();
    }
    
	/// <summary>
	/// Creates the team record on the first unlock for that team, then adds the outfit to its
	/// bought list and saves.
	/// </summary>
	public void UnlockOutfit( int team, int outfit )
	{
		TeamSaveData teamSaveData = instance.currentSaveDataContainer.teamData.Find(tsd => tsd.ID == team);
        if(teamSaveData == null)
        {
            teamSaveData = new TeamSaveData(team);
			teamSaveData.boughtCostumes.Add( new CostumeSaveData( outfit ) );
            instance.currentSaveDataContainer.teamData.Add(teamSaveData);
        }
        else
        {
			teamSaveData.boughtCostumes.Add( new CostumeSaveData( outfit ) );
        }

        WriteSaveGame();
	}
	
	/// <summary>
	/// Pauses through LevelController; ReleaseTimeAndEnableElements returns to the state that was
	/// active before.
	/// </summary>
	public static void StopTimeAndDisableElements()
	{
		LevelController.SetState(LevelState.PAUSE);
	}

	public static void ReleaseTimeAndEnableElements()
	{
        LevelController.SetLastState();
	}

    /// <summary>
    /// Assigned in Awake from the platform's OS version; 0 until then.
    /// </summary>
    public static float AndroidAPIVersion = 0f;
    void OnDestroy()
    {
    }

#region AdManager.Delegate


	// Implementation of a bunch of delegate functions for getting informed when a certain dialog button is clicked
	public bool onForceRequestClicked() {
		// Requests the rate dialog module under the same id that OnDialogButtonPressed checks.
		return DialogManager.Instance.RequestDialog( DialogManager.RequestType.DIALOG_REQUEST_TYPE_FORCED, "MyRateMe" );
	}

	public void onCustomRequestClicked() {
		DialogManager.Instance.RequestDialog( DialogManager.RequestType.DIALOG_REQUEST_TYPE_CUSTOM, "MyRateMe" );
	}

	public bool onDefaultRequestClicked() {
		return DialogManager.Instance.RequestDialog( DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "MyRateMe" );
	}

	// called when a certain dialog button is clicked
	public void OnDialogButtonPressed( string moduleId, int buttonNumber )
	{
	    // Buttons are re-enabled after any dialog, but only the rate dialog also resumes the
	    // level, and only when in game.
	    ButtonBase.buttonsAllowed = true;

		if ( moduleId == "MyRateMe" )
		if ( currentGameState == GameState.INGAME )
		{
			GameController.ReleaseTimeAndEnableElements();
		}
	}


	public static bool iapAvailable = false;
	/// <summary>
	/// Records availability and always asks for item information; restoring earlier transactions is
	/// requested only when purchasing is available.
	/// </summary>
	public void OnInAppPurchaseAvailable(string moduleIdentifier, bool inAppPurchaseAvailable)
	{
		BillingManager.Instance.RequestItemInformation(moduleIdentifier);
		iapAvailable = inAppPurchaseAvailable;
		if (inAppPurchaseAvailable)
		{
			BillingManager.Instance.RequestRestoreTransactions("MyBillingModule");
		}
	}

	/// <summary>
	/// Applies the item first, then raises the success event. Restored purchases use the same item
	/// handling but raise no event.
	/// </summary>
	public void OnPurchaseSuccess(string moduleIdentifier, BillingManager.PurchaseInfo info)
	{
        ItemPurchaseAndRestore(info.itemIdentifier);
        BillingOnPurchaseSuccess();
        InstLivetile();
    }

    public void OnPurchaseRestored(string moduleIdentifier, BillingManager.PurchaseInfo info)
    {
        ItemPurchaseAndRestore(info.itemIdentifier);
        InstLivetile();
	}

    /// <summary>
    /// Maps item IDs to rewards: the four coin packs add 500, 2700, 5000 or 12500 coins and save,
    /// and the ad-removal item calls SetAdsAway and raises OnAdsDisable. Unknown IDs grant nothing,
    /// but ExtraTimeController's counter is reset for every ID.
    /// </summary>
    void ItemPurchaseAndRestore(string _itemIdentifier)
    {
        if (_itemIdentifier == "com.hg.spsfootball.coinpackage01")
        {
            instance.PlayerCoins += 500;
            instance.SavePlayerCoins();
        }
        else if (_itemIdentifier == "com.hg.spsfootball.coinpackage02")
        {
            instance.PlayerCoins += 2700;
            instance.SavePlayerCoins();
        }
        else if (_itemIdentifier == "com.hg.spsfootball.coinpackage03")
        {
            instance.PlayerCoins += 5000;
            instance.SavePlayerCoins();
        }
        else if (_itemIdentifier == "com.hg.spsfootball.coinpackage04")
        {
            instance.PlayerCoins += 12500;
            instance.SavePlayerCoins();
        }
        else if (_itemIdentifier == "com.hg.spsfootball.removeads")
        {
            SetAdsAway(true);
            OnAdsDisable();
        }
        ExtraTimeController.ResetCounter();
	}

	public void OnPurchaseFailure(string moduleIdentifier, BillingManager.PurchaseInfo info)
	{
		DebugTORDALOR.Log("PurchaseFailure");
	    BillingOnPurchaseFailure ();
	}

    /// <summary>
    /// Only logs the catalogue returned for the module.
    /// </summary>
    public void OnReceivedProductInformation(string moduleIdentifier)
	{
		Dictionary<string, BillingManager.PurchaseItem> items = BillingManager.Instance.GetAvailableItems(moduleIdentifier);
		foreach (BillingManager.PurchaseItem item in items.Values)
		{
			DebugTORDALOR.Log("Item: " + item.getItemIdentifier());
			DebugTORDALOR.Log("    Name: " + item.getItemName());
			DebugTORDALOR.Log("    Price: " + item.getItemPrice());
			DebugTORDALOR.Log("    Consumable: " + item.getIsConsumeable());
		}
	}

    /// <summary>
    /// Banner height from AdManager.GetAdDimension, refreshed whenever InitAd creates an ad or
    /// SetAdsVisible runs.
    /// </summary>
    private float adHeight;

	/// <summary>
	/// Advances to the next scene index only when the more-games scene is the active one.
	/// </summary>
	public void OnPlayButtonClicked(string moduleIdentifier)
	{

        if (Application.loadedLevelName == "MoreGames")
            Application.LoadLevel( Application.loadedLevel + 1 );
	}

    public float GetAdHeight()
    {
        return (adHeight);
    }

    // called when the banner ad is ready
	public void OnAdReceived(string moduleIdentifier)
	{
	}

	// called when there is an error with the banner ad
	public void OnAdFailed(string moduleIdentifier, AdManager.Error errorCode)
	{
	}

	// called when the banner ad is clicked and a page is presented overlay
	public void OnPresentAd(string moduleIdentifier)
	{
	}

	// called when the overlay is closed
	public void OnAdDismissed(string moduleIdentifier)
	{
	}

	// called when the banner ad is clicked and the player leaves the app
	public void OnLeaveApplication(string moduleIdentifier)
	{
	}

    // called when desired remove ad buttons are pressed
    public void OnRemoveAdButtonPressed(string moduleIdentifier)
	{
        // Ignored when no menu controller is active or the button is blocked. Otherwise it
        // preselects scroll index -1 through option 2 and opens the coin shop popup.
        if (MenuControllerParent.currentMenuController != null && !AdRemoveButtonBlocked)
        {
            SetScrollToItemCoinShop(2);
            MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.COINSHOP, true);
        }
	}

    bool adRemoveButtonBlocked = false;
    public bool AdRemoveButtonBlocked
    {
        get { return adRemoveButtonBlocked; }
        set { adRemoveButtonBlocked = value;  }
    }

#endregion

    /// <summary>
    /// Order matters: set visibility, read the new height, let every ad-aware camera adjust, raise
    /// OnResize, then refresh the in-game camera borders if that camera exists.
    /// </summary>
    public static void SetAdsVisible(bool visible)
    {
        AdManager.Instance.SetAdVisibility(visible);

        instance.adHeight = AdManager.Instance.GetAdDimension().y;


        instance.CheckAllCamsForAds();

        OnResize();

        if (NormalCamera.instance != null)
            NormalCamera.ApplyNewScreenBorders();
    }
}
