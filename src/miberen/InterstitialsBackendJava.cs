/*
 * Forwards each interstitial call to static methods of one Java class, passing this module's
 * identifier with every call. On its first run for an instance, Init loads the class and
 * configures it with the manager's object name and the callback method names. It then registers
 * this module with its class name and backend data and returns the Java result. Every other method
 * uses the loaded class, so Init must run before any of them.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	internal class InterstitialConnectorJava : InterstitialConnector
	{
		private AndroidJavaClass mManagerClass = null;

		public InterstitialConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public override bool Init()
		{
			if (mManagerClass == null) {
				mManagerClass = new AndroidJavaClass("com.hg.android.cocos2dx.galrerel.InterstitialManager");
                mManagerClass.CallStatic("configure", InterstitialManager.Instance.name, 
                    CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED, 
                    CALLBACK_REWARDED_INTERSTITIAL_RECEIVED, 
                    CALLBACK_REWARDED_INTERSTITIAL_FINISHED, 
                    CALLBACK_FAILED_INTERSTITIAL, 
                    CALLBACK_PRESENT_INTERSTITIAL, 
                    CALLBACK_DISMISS_INTERSTITIAL, 
                    CALLBACK_LEAVE_APPLICATION);
			}

			
            return mManagerClass.CallStatic<bool>("init", 
                ModuleIdentifier,
                ModuleClass,
                convertDictionary(InterstitialManager.Instance.GetBackendData(ModuleIdentifier)));
		}

        
		public override void Dispose()
		{
			mManagerClass.CallStatic("dispose", ModuleIdentifier);
		}

		public override void BackkeyPressed() {
			mManagerClass.CallStatic("onBackkeyPressed", ModuleIdentifier);
		}

		public override void RequestInterstitial()
		{
			mManagerClass.CallStatic("requestInterstitial", ModuleIdentifier);
		}

		public override bool IsInterstitialReady()
		{
			return mManagerClass.CallStatic<bool>("isInterstitialReady", ModuleIdentifier);
		}
		
		public override void ShowInterstitial()
		{
			mManagerClass.CallStatic("showInterstitial", ModuleIdentifier);
		}
	}
}
