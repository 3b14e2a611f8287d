/*
 * Checks the plugin-backed services that the game starts: dialogs, sign-in, billing, virtual
 * currency and interstitials. Each manager is a singleton that maps module identifiers to
 * registered module types, and the tests speak to it as the device would, calling SendMessage with
 * a method name and an "identifier#value" payload. The constructor gives every test a fresh
 * process state, and StartGame builds the first scene with the GameController and its controllers.
 * RequestInterstitials registers a counting module type once per process and clears its static
 * counts before each use, so counts never carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// xUnit calls the constructor once for each test.
    /// </summary>
    public ServicesTests()
    {
        NewProcess.Begin("services");
    }

    // The first scene holds the GameController with its controllers, as the game's scene sets them.
    private static GameController StartGame()
    {
        Host.RegisterScene("Start", 0, () =>
        {
            GameObject go = new GameObject("GameController");
            GameController gc = go.AddComponent<GameController>();
            Set(gc, "instantiatedOnStart", new GameObject[0]);
            Set(gc, "instantiatedOnStartAsChild", new GameObject[0]);
            Set(gc, "loadFromWebController", go.AddComponent<LoadFromWebController>());
            Set(gc, "interstitialController", go.AddComponent<InterstitialController>());
            Set(gc, "virtualCurrencyController", go.AddComponent<VirtualCurrencyController>());
            Set(gc, "socialGamingController", go.AddComponent<SocialGamingController>());
        });
        Host.Start();
        return GameController.instance;
    }

    private static void Set(object target, string field, object value)
    {
        // Looks only at instance fields, public or not, of the runtime type; private fields of a
        // base class are not found. A wrong name makes GetField return null, and SetValue then
        // throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void StartingTheGameBringsUpTheModuleTypesThePluginsRegister()
    {
        StartGame();
        // The currency controller is set up explicitly before its module type is asked for.
        GameController.InitVirtualCurrencyController();

        Assert.Equal("rateme", DialogManager.Instance.GetModuleType("MyRateMe"));
        Assert.Equal("info", DialogManager.Instance.GetModuleType("MyInfoDialog"));
        Assert.Equal("metaconfig", VirtualCurrencyManager.Instance.GetModuleType("DefaultVirtualCurrency"));
    }

    [Fact]
    public void ASignInServiceThatFailsItsStartFallsBackToADummyThatAnswersNotSignedIn()
    {
        StartGame();
        int failed = 0;
        // The event is static and shared by every test, so the handler is removed in finally.
        SocialGamingController.OnLoggedIntoGPGSEvent onFailed = () => failed++;
        SocialGamingController.OnFailedToLogIntoSocialGaming += onFailed;
        try
        {
            SocialGamingController.LogIntoSocialGaming();
        }
        finally
        {
            SocialGamingController.OnFailedToLogIntoSocialGaming -= onFailed;
        }

        // The sign-in identifier now maps to the dummy module type, which answers as not signed
        // in.
        Assert.Equal("dummy", SocialGamingManager.Instance.GetModuleType("GooglePlay"));
        Assert.Equal(1, failed);
        Assert.False(SocialGamingController.loggedIntoSocialGaming);
    }

    [Fact]
    public void APurchaseIsAnsweredUnpaid()
    {
        GameController gc = StartGame();
        int coins = gc.PlayerCoins;
        int failures = 0;
        GameController.BillingOnPurchaseFailure += () => failures++;

        // The assertions follow the call directly, so the failure callback fires within
        // RequestPurchase and no coins are added.
        BillingManager.Instance.RequestPurchase("com.hg.spsfootball.coinpackage01", "MyBillingModule");

        Assert.Equal(1, failures);
        Assert.Equal(coins, gc.PlayerCoins);
    }

    [Fact]
    public void ACurrencyUpdateFromAnOfferwallBackendReachesTheGameOnce()
    {
        GameController gc = StartGame();
        GameController.InitVirtualCurrencyController();
        int coins = gc.PlayerCoins;

        // Sent to the manager by method name, with the backend's identifier and an amount of 50,
        // which the game must add exactly once.
        VirtualCurrencyManager.Instance.SendMessage("fireOnCurrencyUpdate", "Sponsorpay#50");

        Assert.Equal(coins + 50, gc.PlayerCoins);
    }

    private static bool RequestRateMe(DialogManager.RequestType type)
    {
        return DialogManager.Instance.RequestDialog(type, "MyRateMe");
    }

    [Fact]
    public void TheRateMeDialogAsksByItsRule()
    {
        StartGame();

        // DEFAULT waits for the timeout, CUSTOM asks until the player rates, and FORCED asks even
        // after rating.
        Assert.False(RequestRateMe(DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT)); // not before its first timeout
        Assert.True(RequestRateMe(DialogManager.RequestType.DIALOG_REQUEST_TYPE_CUSTOM));
        DialogManager.Instance.SendMessage("fireOnDialogButtonPressed", "MyRateMe#0"); // rate
        Assert.False(RequestRateMe(DialogManager.RequestType.DIALOG_REQUEST_TYPE_CUSTOM));
        Assert.True(RequestRateMe(DialogManager.RequestType.DIALOG_REQUEST_TYPE_FORCED));
    }

    /// <summary>
    /// A module that always starts and is never ready; it only counts, for each module identifier,
    /// how often an interstitial is requested.
    /// </summary>
    private class CountingBackend : InterstitialConnector
    {
        /// <summary>
        /// Static, so all instances write to one table, which the tests read after the requests.
        /// </summary>
        public static Dictionary<string, int> requests = new Dictionary<string, int>();

        public CountingBackend(string moduleIdentifier, string moduleType) : base(moduleIdentifier, moduleType, string.Empty)
        {
        }

        public override bool Init() { return true; }
        public override void Dispose() { }
        public override void BackkeyPressed() { }
        public override bool IsInterstitialReady() { return false; }
        public override void ShowInterstitial() { }

        public override void RequestInterstitial()
        {
            // Starts an identifier's count at 1, then adds one for each further request.
            requests[ModuleIdentifier] = requests.ContainsKey(ModuleIdentifier) ? requests[ModuleIdentifier] + 1 : 1;
        }
    }

    /// <summary>
    /// Process-wide, so the counting type is registered only once, whichever test runs first.
    /// </summary>
    private static bool countingBackendRegistered;

    // The game's interstitial set-up, with the named ad networks replaced by ones that start here and count their requests.
    private static void RequestInterstitials(int count, int weightAdmob, int weightChartboost, params string[] networksThatStart)
    {
        PluginRegistry.Startup();
        if (!countingBackendRegistered)
        {
            InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("counting", (type, id) => new CountingBackend(id, type)));
            countingBackendRegistered = true;
        }
        CountingBackend.requests.Clear();
        // The weights go in before the backend data is set, so that data reads them. Only the
        // named modules are created with the counting type, all before Init.
        InterstitialController.weightAdmob = weightAdmob;
        InterstitialController.weightChartboost = weightChartboost;
        InterstitialController.SetBackendDataInterstitialNormal();
        foreach (string network in networksThatStart)
        {
            InterstitialManager.Instance.CreateModule(network, "counting");
        }
        InterstitialManager.Instance.Init();

        for (int i = 0; i < count; i++)
        {
            // Every request goes through the metaconfig's identifier, which shares the requests
            // among the started backends.
            InterstitialManager.Instance.RequestInterstitial("DefaultInterstitial");
        }
    }

    [Fact]
    public void TheInterstitialMetaconfigAsksEachBackendAsOftenAsItsWeight()
    {
        // With weights 2 and 1, six requests split 6 × 2/3 = 4 and 6 × 1/3 = 2.
        RequestInterstitials(6, 2, 1, "Admob", "ChartBoost");

        Assert.Equal(4, CountingBackend.requests["Admob"]);
        Assert.Equal(2, CountingBackend.requests["ChartBoost"]);
    }

    [Fact]
    public void TheInterstitialMetaconfigLeavesOutABackendThatFailedItsStart()
    {
        // Only the first backend started, so all three requests reach it and the other weight of 5
        // has no effect.
        RequestInterstitials(3, 1, 5, "Admob");

        Assert.Equal(3, CountingBackend.requests["Admob"]);
    }
}
