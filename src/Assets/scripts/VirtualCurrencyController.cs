/*
 * Sets up the galrerel virtual currency manager with two publisher modules and a metaconfig module
 * that lists them as weighted backends, then passes currency callbacks on to the game. Init runs
 * this setup only while no instance is set and then requests a currency update. Downloaded weights
 * are kept in static fields and the save game, and then GameController's initialiser is called
 * again.
 */
using UnityEngine;

/// <summary>
/// Virtual currency controller handles all virtualcurrency functions and classes in the game.
/// For controlling the publisher frameworks.
/// </summary>
public class VirtualCurrencyController : MonoBehaviour, galrerel.VirtualCurrencyManager.Delegate {
	
	public static VirtualCurrencyController instance;
    public static bool useVirtualCurrencyOnThisPlatform = false;
	private const string moduleIdDefaultVirtualCurrency = "DefaultVirtualCurrency";

    public delegate void VirtualCurrencyEvent();
    public static event VirtualCurrencyEvent OnInterstitialsOver;
    public static event VirtualCurrencyEvent OnInterstitialArrived;
    public static event VirtualCurrencyEvent OnInterstitialFailedToLoad;

    /// <summary>
    /// These weights are read only inside InitVirtualCurrencyManager, which Init reaches only while
    /// the instance is null. A change made after that point is not sent to the manager from here.
    /// </summary>
    public static int weightSponsorpay = 1;
    public static int weightSupersonic = 1;

    void Awake() {
        useVirtualCurrencyOnThisPlatform = true;
    }

    /// <summary>
    /// Inits the virtual currency controller.
    /// </summary>
    public void Init() {
        if (instance == null) {
            instance = this;
        } else {
            return;
        }

        InitVirtualCurrencyManager();
        // Asks the meta module for a currency update right after the manager has been initialised.
        galrerel.VirtualCurrencyManager.Instance.RequestCurrencyUpdate(moduleIdDefaultVirtualCurrency);
    }

    /// <summary>
    /// Inits the virtual currency managers. Initialises the publishers
    /// and the meta configuration module which is going to call the publisher.
    /// </summary>
    private void InitVirtualCurrencyManager() {
        galrerel.VirtualCurrencyManager.Instance.CreateModule("Sponsorpay", "sponsorpay", galrerel.Platform.ALL);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.application.identifier", "YOUR_SPONSORPAY_APP_ID", galrerel.Platform.ANDROID);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.security.token", "YOUR_SPONSORPAY_SECURITY_TOKEN", galrerel.Platform.ANDROID);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.debug.logs", "false");

        galrerel.VirtualCurrencyManager.Instance.CreateModule("SuperSonic", "supersonic", galrerel.Platform.ALL);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.application.identifier", "YOUR_SUPERSONIC_APP_ID", galrerel.Platform.ANDROID);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.application.name", "YOUR_SUPERSONIC_APP_NAME");
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.debug.logs", "false");
        galrerel.VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.debug.testmode", "false");

        // The backend.0 and backend.1 values must match the publisher module names above. Each
        // weight key is a module name followed by .weight, and its value is the static weight as a
        // string.
        galrerel.VirtualCurrencyManager.Instance.CreateModule(moduleIdDefaultVirtualCurrency, "metaconfig", galrerel.Platform.ALL);
        galrerel.VirtualCurrencyManager.Instance.SetBackendData(moduleIdDefaultVirtualCurrency, "backend.0", "Sponsorpay");
        galrerel.VirtualCurrencyManager.Instance.SetBackendData(moduleIdDefaultVirtualCurrency, "backend.1", "SuperSonic");
        galrerel.VirtualCurrencyManager.Instance.SetBackendData(moduleIdDefaultVirtualCurrency, "Sponsorpay.weight", weightSponsorpay.ToString());
        galrerel.VirtualCurrencyManager.Instance.SetBackendData(moduleIdDefaultVirtualCurrency, "SuperSonic.weight", weightSupersonic.ToString());

        // The delegate is added before Init is called, so this object is registered before the
        // manager starts.
        galrerel.VirtualCurrencyManager.Instance.AddDelegate(this);
        galrerel.VirtualCurrencyManager.Instance.Init();
    }

    /// <summary>
    /// Opens the offerwall and goes after that into the OnCurrencyUpdate function.
    /// </summary>
    public static void OpenOfferwall() {
        // Calls GameController.InitVirtualCurrencyController while the instance is unset, then
        // requests offers from the meta module in every case.
        if (instance == null) {
            GameController.InitVirtualCurrencyController();
        }
        galrerel.VirtualCurrencyManager.Instance.RequestOffers(moduleIdDefaultVirtualCurrency);
    }

    /// <summary>
    /// The weights are copied into the static fields first, so any setup that runs afterwards reads
    /// the new values; then they are saved and the initialiser is called.
    /// </summary>
    public static void SetDownloadedOfferwallValues(OfferwallInformation inf) {
        weightSponsorpay = inf.sponsorpay_weigth;
        weightSupersonic = inf.supersonic_weight;
        DebugTORDALOR.Log("Offerwall successfully + sponsorpay: " + inf.sponsorpay_weigth + " / supersonic: " + inf.supersonic_weight);
        GameController.WriteLastOfferwallInformationToSavegame(inf);
        GameController.InitVirtualCurrencyController();
    }

    /// <summary>
    /// Called after the client receives currency from the server.
    /// </summary>
    /// <param name="moduleIdentifier">Module identifier.</param>
    /// <param name="deltaCoins">Delta coins.</param>
    public void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins){
        DebugTORDALOR.Log("Currency Update: Gained " + deltaCoins + " Coins");
        // The delta is passed on unchanged. For example, 50 is logged as "Gained 50 Coins" and
        // handed to GameController as 50.
        GameController.RecieveInterstitialReward(deltaCoins);
    }

    /// <summary>
    /// Disables the loading animation after closing the external client.
    /// </summary>
    /// <param name="moduleIdentifier">Module identifier.</param>
    public void OnOfferwallClosed(string moduleIdentifier){
        // Turns the loading spinner off whenever the offerwall closes, whether or not any currency
        // was gained.
        SpinnerDisplayLoading.SetSpinnerEnabled(false);
        DebugTORDALOR.Log("Offerwall Closed");
    }
}
