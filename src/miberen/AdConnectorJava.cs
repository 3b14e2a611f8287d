/*
 * An ad module that forwards every call to a static Java class through AndroidJavaClass, passing
 * its identifier so that one Java manager serves all modules. The first Init of any instance
 * creates the shared class and configures it with AdManager's object name and the callback method
 * names. Init must therefore run before any other call on any instance.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	internal class AdConnectorJava : AdConnector
	{
		private static AndroidJavaClass sManagerClass = null;

		public AdConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public override bool Init()
		{
			if (sManagerClass == null) {
				sManagerClass = new AndroidJavaClass("com.hg.android.cocos2dx.galrerel.AdManager");
				sManagerClass.CallStatic("configure", AdManager.Instance.name,
					CALLBACK_AD_RECEIVED,
					CALLBACK_AD_FAILED,
					CALLBACK_PRESENT_AD,
					CALLBACK_AD_DISMISSED,
					CALLBACK_LEAVE_APPLICATION,
					CALLBACK_REMOVE_AD_BUTTON_PRESSED);
			}

			// Each module is then initialized on the Java side with its class name and its backend
			// data as converted by convertDictionary; Java's answer is the result.
			return sManagerClass.CallStatic<bool>("init",
				ModuleIdentifier,
				ModuleClass,
				convertDictionary(AdManager.Instance.GetBackendData(ModuleIdentifier)));
		}

		public override void Dispose()
		{
			sManagerClass.CallStatic("dispose", ModuleIdentifier);
		}

		public override void RequestAd()
		{
			sManagerClass.CallStatic("requestAd", ModuleIdentifier);
		}

		public override bool GetAdVisibility()
		{
			return sManagerClass.CallStatic<bool>("getAdVisibility", ModuleIdentifier);
		}

		public override void SetAdVisibility(bool visible)
		{
			sManagerClass.CallStatic("setAdVisibility", ModuleIdentifier, visible);
		}

		public override Vector2 GetAdDimension()
		{
			return new Vector2(sManagerClass.CallStatic<float>("getAdWidth", ModuleIdentifier),
				sManagerClass.CallStatic<float>("getAdHeight", ModuleIdentifier));
		}
	}
}
