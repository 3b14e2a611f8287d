/*
 * Sets up and starts the game's service plugins in a fixed order: analytics, a more-games display,
 * in-app billing, a rate-me dialog and an info dialog. Each manager follows the same sequence.
 * Named modules are created, their backend data is set, the GameController is added as delegate
 * where needed, and only then is Init called, so every setting is in place before a manager
 * starts. Init is static and takes the GameController, which also supplies the analytics opt-in.
 */
using UnityEngine;
using miberen;
using galrerel;

public class BackendInit {

	const string GOOGLE_PLAY_DEVELOPER_KEY = "YOUR_GOOGLE_PLAY_DEVELOPER_KEY";
	const string GOOGLE_APPLICATION_IDENTIFIER = "YOUR_GOOGLE_ANALYTICS_TRACKING_ID";
	public BackendInit(){ 
	}

	public static void Init(GameController gameController) {

		DebugTORDALOR.Log ("BackendInit");
		galrerel.PluginRegistry.Startup ();

		// analytics
		if (gameController.GetAnalyticsEnabled ()) {
			AnalyticsManager.Instance.CreateModule ("MyAnalytics", "google");
			AnalyticsManager.Instance.SetBackendData("MyAnalytics", "google.application.identifier", GOOGLE_APPLICATION_IDENTIFIER);
			AnalyticsManager.Instance.SetBackendData("MyAnalytics", "analyticsmanager.debug.logs", "false");
		}
		AnalyticsManager.Instance.Init ();

		// moregames
		MoreGamesManager.Instance.CreateModule ("MyMoreGames", "moregames");
		MoreGamesManager.Instance.AddDelegate (gameController);
		MoreGamesManager.Instance.Init ();
		// The more-games display is requested at startup, straight after Init.
		MoreGamesManager.Instance.DisplayMoreGames ("MyMoreGames");

		// ingame purchase
		BillingManager.Instance.CreateModule ("MyBillingModule", "dummy"); // where no store matches, purchases are answered by the dummy
		// All four billing backends share the module name MyBillingModule, and each is given its
		// own third argument. The developer key below is passed with 2, the same value as the
		// googleplay entry.
		BillingManager.Instance.CreateModule ("MyBillingModule", "appstore", 4); 
		BillingManager.Instance.CreateModule ("MyBillingModule", "microsoft", 72);
		BillingManager.Instance.CreateModule ("MyBillingModule", "googleplay", 2);
		
		// in-app consumable items for Google Play and Microsoft
		BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.0", "com.hg.spsfootball.coinpackage01");
		BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.1", "com.hg.spsfootball.coinpackage02");
		BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.2", "com.hg.spsfootball.coinpackage03");
		BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.3", "com.hg.spsfootball.coinpackage04");
		
		// in-app managed items for Google Play and Microsoft
		BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.managed.item.0", "com.hg.spsfootball.removeads");
		
		// public key for Google Play Licensing and Billing Verification
		BillingManager.Instance.SetBackendData("MyBillingModule", "googleplay.developer.key", GOOGLE_PLAY_DEVELOPER_KEY, 2);
		
		BillingManager.Instance.AddDelegate (gameController);
		BillingManager.Instance.Init ();
		// The availability request comes after Init, once all item ids and the delegate are
		// registered.
		BillingManager.Instance.RequestInAppPurchaseAvailable("MyBillingModule");

		// rate me
		DialogManager.Instance.CreateModule ("MyRateMe", "rateme");
		// The trailing 4 matches the appstore billing entry above.
		DialogManager.Instance.SetBackendData ("MyRateMe", "rateme.application.identifier", "YOUR_APP_STORE_ID", 4);
		
		// info dialog
		DialogManager.Instance.CreateModule ("MyInfoDialog", "info");
		// Six localized strings are joined to form the info dialog's text, each followed by a
		// newline, a space and another newline.
		DialogManager.Instance.SetBackendData ("MyInfoDialog", "info.custom.text", Language.Get ("T_FONT_LICENSE_TITAN_ONE") + "\n \n" +
		                                       Language.Get ("T_FONT_LICENSE_MPLUS_2P_BOLD") + "\n \n" +
		                                       Language.Get ("T_FONT_LICENSE_GARUDA") + "\n \n" +
		                                       Language.Get ("T_FONT_LICENSE_BM_HANNA") + "\n \n" +
		                                       Language.Get ("T_FONT_LICENSE_AR_PL_UMING_CN") + "\n \n" +
		                                       Language.Get ("T_FONT_LICENSE_AR_PL_NEWSUNG") + "\n \n");
		
		DialogManager.Instance.AddDelegate (gameController);
		DialogManager.Instance.Init ();
	}
}
