/*
 * Base for interstitial connectors. Each callback constant is exactly the name of one of
 * InterstitialManager's private fire methods. Connectors pass these names to SendMessage, and the
 * Java connector hands them to the native side so it can call the same methods by name. Renaming
 * either side breaks the event path.
 */
using UnityEngine;

namespace miberen
{
	public abstract class InterstitialConnector : AbstractBackendConnector
	{
		protected const string CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED = "fireOnInterstitialReceived";
		protected const string CALLBACK_REWARDED_INTERSTITIAL_RECEIVED = "fireOnRewardedInterstitialReceived";
		protected const string CALLBACK_REWARDED_INTERSTITIAL_FINISHED = "fireOnRewardedInterstitialFinished";
		protected const string CALLBACK_FAILED_INTERSTITIAL = "fireOnFailedToReceiveInterstitial";
		protected const string CALLBACK_PRESENT_INTERSTITIAL = "fireOnPresentInterstitial";
		protected const string CALLBACK_DISMISS_INTERSTITIAL = "fireOnInterstitialDismissed";
		protected const string CALLBACK_LEAVE_APPLICATION = "fireOnLeaveApplication";
		
		public InterstitialConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public abstract void BackkeyPressed();
		public abstract void RequestInterstitial();
		public abstract bool IsInterstitialReady();
		public abstract void ShowInterstitial();
	}
}
