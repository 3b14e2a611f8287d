/*
 * Wraps a generic interstitial ad manager. It registers one weighted meta module that picks
 * between two ad backends for normal interstitials, plus one module for rewarded videos, then adds
 * itself as the manager's delegate. Init sets this up on the first instance, and the static
 * request methods call GameController.InitInterstitialController when no instance exists yet. A
 * normal interstitial is shown only when the level counter and the loading-screen flag allow it.
 * Manager callbacks become static events filtered by module id.
 */
using UnityEngine;
using galrerel;
using miberen;

public class InterstitialController : MonoBehaviour, galrerel.InterstitialManager.Delegate {

	/// <summary>
	/// Module ids used for every call to the manager; callbacks are compared against these to
	/// decide which event to raise.
	/// </summary>
	private const string MODULEID_DEFAULT_INTERSTITIAL = "DefaultInterstitial";
	private const string MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL = "SuperSonicInterstitial";

	/// <summary>
	/// Number of levels required between normal interstitials; 0 or less disables them, since
	/// timeToShowInterstitial requires a value above 0.
	/// </summary>
	public static int showAfterLevelValue = 2;
	/// <summary>
	/// Weights for the two backends of the default module, turned into strings when
	/// SetBackendDataInterstitialNormal runs; changing them later has no effect until that method
	/// runs again.
	/// </summary>
	public static int weightAdmob = 1;
	public static int weightChartboost = 1;

	/// <summary>
	/// Starts equal to the default showAfterLevelValue, so the first check can already pass;
	/// ShowInterstitial sets it back to 0.
	/// </summary>
	public static int levelsPlayedSinceLastInterstitial = 2;

	public static InterstitialController instance = null;

	public static bool interstitialCanBeShownInNextLoadingScreen = false;
	public static bool useInterstitialsOnThisPlatform = false;

	#region Delegation

	public delegate void InterstitialEvent();

	public static event InterstitialEvent OnInterstitialsOver;
	public static event InterstitialEvent OnInterstitialArrived;
	public static event InterstitialEvent OnInterstitialFailedToLoad;
	public static event InterstitialEvent OnVideoInterstitialLeftApplication;

	public delegate void RewardedInterstitialRecievedEvent (int reward);
	/// <summary>
	/// Raised with the reward amount when a video for the video module has arrived.
	/// </summary>
	public static event RewardedInterstitialRecievedEvent OnVideoInterstitialReady;

	#endregion

	/// <summary>
	/// Holds a static check only: normal interstitials count as initialized once Init has stored an
	/// instance.
	/// </summary>
	private struct isInited {
		public static bool normalInterstitials {
			get { return (instance != null); }
		}
	}

	void Awake() {
		// Any component of this type that awakes sets this, even one whose Init later returns
		// early.
		useInterstitialsOnThisPlatform = true;
	}

	/// <summary>
	/// A second call, or a call on another component once instance is set, returns without touching
	/// the manager, so this setup runs at most once through Init.
	/// </summary>
	public void Init () {
		//only one instance is allowed
		if (instance == null) {
			instance = this;
		}else {
			return;
		}

		// Modules and their data are set up before the delegate is added and the manager's Init is
		// called.
		SetBackendDataInterstitialNormal ();
		SetBackendDataInterstitialVideo ();

		SetupBackend ();
	}


	public static void SetBackendDataInterstitialNormal () {
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.CreateModule("Admob", "admob");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData("Admob", "admob.application.identifier", "YOUR_ADMOB_APP_ID", Platform.ANDROID);
		
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.CreateModule("ChartBoost", "chartboost");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData("ChartBoost", "chartboost.application.identifier", "YOUR_CHARTBOOST_APP_ID", Platform.ANDROID);
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData("ChartBoost", "chartboost.application.signature", "YOUR_CHARTBOOST_APP_SIGNATURE", Platform.ANDROID);

		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData("Admob", "admob.debug.logs", "false");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData("ChartBoost", "chartboost.debug.logs", "false");
		
		
		// The default module is a meta module that lists the two backends by index, each with the
		// weight taken from the static fields at this moment.
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.CreateModule(MODULEID_DEFAULT_INTERSTITIAL, "metaconfig");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "backend.0", "Admob");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "backend.1", "ChartBoost");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "Admob.weight", weightAdmob.ToString());
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "ChartBoost.weight", weightChartboost.ToString());
	}

	public static void SetBackendDataInterstitialVideo () {
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.CreateModule(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL, "supersonic");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL, "supersonic.application.identifier", "YOUR_SUPERSONIC_APP_KEY", Platform.ANDROID);
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL, "supersonic.application.name", "spsfootball");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL, "supersonic.debug.testmode", "false");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL, "supersonic.debug.logs", "true");
	}

	public static void SetupBackend () {
		// Registers the stored instance to receive the callbacks in the region below.
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.AddDelegate(instance, null);
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.Init();
	}

	/// <summary>
	/// Copies inf_obj into the static fields, stores it in the savegame, then calls
	/// GameController.InitInterstitialController. If Init has already run, it returns early, so the
	/// new weights do not reach the manager through it.
	/// </summary>
	public static void SetDownloadedInterstitialValues(InterstitialInformation inf_obj) {
		showAfterLevelValue = inf_obj.show_after_level_value;
		weightAdmob = inf_obj.admob_weight;
		weightChartboost = inf_obj.chartboost_weight;

		DebugTORDALOR.Log ("Interstitial Values downloaded successfully. Initing Now");
		DebugTORDALOR.Log ("Chartboost Weight: "+weightChartboost);
		DebugTORDALOR.Log ("Admob Weight: "+weightAdmob);
		DebugTORDALOR.Log ("Show after level value: "+showAfterLevelValue);

		GameController.WriteLastInterstitialInformationToSavegame(inf_obj);

		GameController.InitInterstitialController();
	}

	public static bool timeToShowInterstitial {
		// All three must hold: with showAfterLevelValue 2, a counter of 1 gives false and 2 or
		// more gives true, provided the loading-screen flag is set.
		get { return ((showAfterLevelValue > 0) && (levelsPlayedSinceLastInterstitial >= showAfterLevelValue) && (interstitialCanBeShownInNextLoadingScreen)); }
	}
	
	public static bool readyToShowInterstitial {
		get {
			// Requires both an ad loaded for the default module and timeToShowInterstitial.
			bool defaultInterstitialsReady = AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.IsInterstitialReady(MODULEID_DEFAULT_INTERSTITIAL);
			
			return defaultInterstitialsReady && timeToShowInterstitial;
		}
	}

	public static void RequestInterstitial() {
		//has to be inited
		if (!isInited.normalInterstitials) {
			// Initialization is attempted first, but the request is sent either way.
			GameController.InitInterstitialController();
		}

		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.RequestInterstitial(MODULEID_DEFAULT_INTERSTITIAL);
	}

	public static void ShowInterstitial() {
		// The counter is reset only when an ad is loaded and due, so calls that show nothing leave
		// the count unchanged.
		if (readyToShowInterstitial) {
			//reset interstitial counter
			levelsPlayedSinceLastInterstitial = 0;

			AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.ShowInterstitial(MODULEID_DEFAULT_INTERSTITIAL);
		}
	}

	public static void RequestVideoInterstitial() {
		if (!isInited.normalInterstitials) {
			GameController.InitInterstitialController();
		}

		DebugTORDALOR.Log ("DEBUG_INTER Requesting Video Interstitial");
		AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.RequestInterstitial(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL);
	}

	/// <summary>
	/// Unlike the normal path, this ignores the level counter and the loading-screen flag and never
	/// resets the counter.
	/// </summary>
	public static void ShowVideoInterstitial () {
		DebugTORDALOR.Log ("DEBUG_INTER Show Video Interstitial 1");
		if (readyToShowVideoInterstitial) {
			DebugTORDALOR.Log ("DEBUG_INTER Show Video Interstitial 2");
			AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.ShowInterstitial(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL);
		}
	}

	public static bool readyToShowVideoInterstitial {
		get {
			return AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>.Instance.IsInterstitialReady(MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL);
		}
	}

	#region Implementation of Delegate
	
	/// <summary>
	/// Only the default module raises OnInterstitialArrived; the null check skips raising an event
	/// with no subscribers, which would otherwise throw.
	/// </summary>
	public void OnInterstitialReceived(string moduleIdentifier) {
		DebugTORDALOR.Log ("DEBUG_INTER OnInterstitialReceived, ModuleID: "+moduleIdentifier);

		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL && OnInterstitialArrived != null) {
			OnInterstitialArrived();
		}
	}
	
	/// <summary>
	/// Only the video module raises OnVideoInterstitialReady, passing on the reward reported with
	/// the loaded ad.
	/// </summary>
	public void OnRewardedInterstitialReceived(string moduleIdentifier, int reward) {
		DebugTORDALOR.Log ("DEBUG_INTER OnRewardedInterstitialReceived, ModuleID: "+moduleIdentifier);
		DebugTORDALOR.Log ("Reward: "+reward);

		if (moduleIdentifier == MODULEID_SUPERSONIC_VIDEO_INTERSTITIAL && OnVideoInterstitialReady != null) {
			OnVideoInterstitialReady (reward);
		}
	}
	
	/// <summary>
	/// Passes the reward to GameController for any module id, with no filtering.
	/// </summary>
	public void OnRewardedInterstitialFinished(string moduleIdentifier, int reward) {
		DebugTORDALOR.Log ("DEBUG_INTER OnRewardedInterstitialFinished, ModuleID: "+moduleIdentifier);
		DebugTORDALOR.Log ("Reward: "+reward);

		GameController.RecieveInterstitialReward(reward);
	}


	#region Falied and not important ad-networks

	/**
	the event called, when a preloaded interstitial ad could not be delivered
	@param moduleIdentifier the identifier of the module (not the name of the ad-network)
	@param errorCode the error code that was delivered (when available), "Error_Unknown" if not available
	**/
	public void OnFailedToReceiveInterstitial (string moduleIdentifier, InterstitialManager.Error errorCode)
	{
		DebugTORDALOR.Log ("DEBUG_INTER Failed to recieve Interstitial, ModuleID: "+moduleIdentifier);
		DebugTORDALOR.Log ("Interstitial Error code: "+errorCode);
		// Only failures of the default module raise OnInterstitialFailedToLoad; video failures are
		// just logged.
		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL && OnInterstitialFailedToLoad != null) {
			OnInterstitialFailedToLoad();
		}
	}

	/**
	the event when an interstitial is presented, e.g. in Admob, the OnPresent event
	@param moduleIdentifier the identifier of the module (not the name of the ad-network)
	**/
	public void OnPresentInterstitial (string moduleIdentifier)
	{
		DebugTORDALOR.Log ("DEBUG_INTER Interstitial Present, ModuleID: "+moduleIdentifier);
	}

	
	/**
	the event when an interstitial is dismissed, e.g. in Admob, the OnDismissScreen event
	@param moduleIdentifier the identifier of the module (not the name of the ad-network)
	**/
	public void OnInterstitialDismissed (string moduleIdentifier)
	{
		DebugTORDALOR.Log ("DEBUG_INTER Interstitial Dismissed, ModuleID: "+moduleIdentifier);
		// Dismissing a default-module ad raises OnInterstitialsOver; dismissals from the video
		// module are only logged.
		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL && OnInterstitialsOver != null) {
			OnInterstitialsOver();
		}
	}
	
	/**
	the event when an interstitial got a touch, and a new application is openned, e.g. in Admob, the OnLeaveApplication event
	@param moduleIdentifier the identifier of the module (not the name of the ad-network)
	**/
	public void OnLeaveApplication (string moduleIdentifier)
	{
		DebugTORDALOR.Log ("DEBUG_INTER Interstitial Leave Application, ModuleID: "+moduleIdentifier);
	}

	#endregion

	#endregion
}
