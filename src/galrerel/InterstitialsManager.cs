/*
 * Routes interstitial ad requests from game code to connector modules, and routes their results
 * back to registered listeners. The public calls check IsInitialized and look up a connector with
 * GetModule. They do nothing, or return false, when the manager is not ready or no module matches.
 * Connectors report back by sending the name of one of the private fire methods through
 * SendMessage. Each fire method parses its string argument and calls the matching Delegate method
 * on every listener that GetDelegates returns for that identifier.
 */
using UnityEngine;
using System;

using miberen;

namespace galrerel
{
	[Plugin] public class InterstitialManager : AbstractManager<InterstitialManager, InterstitialConnector, InterstitialManager.Delegate>
	{
		/// <summary>
		/// Listener callbacks, each given the identifier parsed from the event that raised it.
		/// </summary>
		public interface Delegate
		{
			void OnInterstitialReceived(string moduleIdentifier);
			void OnRewardedInterstitialReceived(string moduleIdentifier, Int32 reward);
			void OnRewardedInterstitialFinished(string moduleIdentifier, Int32 reward);
			void OnFailedToReceiveInterstitial(string moduleIdentifier, Error errorCode);
			void OnPresentInterstitial(string moduleIdentifier);
			void OnInterstitialDismissed(string moduleIdentifier);
			void OnLeaveApplication(string moduleIdentifier);
		}
		
		public enum Error {
			ERROR_NO_ERROR = 0,//No error occured.
			ERROR_NETWORK = 1,//The ad request was unsuccessful due to network connectivity.
			ERROR_NO_FILL = 2,//The ad request was successful, but no ad was returned due to lack of ad inventory.
			ERROR_INVALID_REQUEST = 3,//The ad request was invalid; for instance, the ad unit ID was incorrect.
			ERROR_UNKNOWN = 4//There was an unspecified error.
		}
		
		public const string BACKEND_KEY_ENABLE_DEBUG_LOGS = "interstitialmanager.debug.logs";
		
		public InterstitialManager () {
		}

		public void RequestInterstitial(string moduleIdentifier = null)
		{
			if (IsInitialized) {
				InterstitialConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					module.RequestInterstitial();
				}
			}
		}

		/// <summary>
		/// Returns false instead of failing when the manager is uninitialized or the identifier
		/// matches no module.
		/// </summary>
		public bool IsInterstitialReady(string moduleIdentifier = null)
		{
            if(IsInitialized) {
		        InterstitialConnector module = GetModule(moduleIdentifier);
                if(module != null) {
				    return module.IsInterstitialReady();
                }
            }
			return false;
		}
		
		
		public void ShowInterstitial(string moduleIdentifier = null)
		{
            if(IsInitialized) {
		        InterstitialConnector module = GetModule(moduleIdentifier);
                if(module != null) {
				    module.ShowInterstitial();
                }
            }
		}
		
		public static new void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin(new PluginDescriptor("InterstitialManager", "1.0.0", string.Empty));
		}

		private void fireOnInterstitialReceived(string moduleIdentifier)
		{
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnInterstitialReceived(moduleIdentifier);
			}
		}

		/// <summary>
		/// The argument has the form 'identifier#reward', so 'main#50' gives identifier 'main' and
		/// reward 50. Only the first two '#' parts are used, and a non-numeric reward makes
		/// int.Parse throw.
		/// </summary>
		private void fireOnRewardedInterstitialReceived(string args)
		{
			string[] arr = args.Split('#');
			string			moduleIdentifier = arr[0];
			Int32 			reward = int.Parse(arr[1]);
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnRewardedInterstitialReceived(moduleIdentifier, reward);
			}
		}
		
		private void fireOnRewardedInterstitialFinished(string args)
		{
			string[] arr = args.Split('#');
			string			moduleIdentifier = arr[0];
			Int32 			reward = int.Parse(arr[1]);
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnRewardedInterstitialFinished(moduleIdentifier, reward);
			}
		}

		/// <summary>
		/// The argument has the form 'identifier#code', so 'main#2' yields ERROR_NO_FILL. The enum
		/// cast accepts any integer, so a code outside 0 to 4 reaches listeners as an unnamed Error
		/// value.
		/// </summary>
		private void fireOnFailedToReceiveInterstitial(string args)
		{
			string[] arr = args.Split('#');
			string moduleIdentifier = arr[0];
			Error errorCode = (Error)int.Parse(arr[1]);
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnFailedToReceiveInterstitial(moduleIdentifier, errorCode);
			}
		}

		private void fireOnPresentInterstitial(string moduleIdentifier) {
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnPresentInterstitial(moduleIdentifier);
			}
		}

		private void fireOnInterstitialDismissed(string moduleIdentifier) {
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnInterstitialDismissed(moduleIdentifier);
			}
		}

		private void fireOnLeaveApplication(string moduleIdentifier) {
			foreach (Delegate c in GetDelegates(moduleIdentifier)) {
				c.OnLeaveApplication(moduleIdentifier);
				}
			}
		
		/// <summary>
		/// Supplies the no-op connector for an identifier; that connector answers each request with
		/// a no-fill failure.
		/// </summary>
		protected override InterstitialConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new InterstitialBackendDummy(moduleIdentifier);
		}

        /// <summary>
        /// Like the other public calls, this is silently ignored before initialization or for an
        /// unknown identifier.
        /// </summary>
        public void BackKeyPressed(string moduleIdentifier = null)
		{
            if(IsInitialized) {
		        InterstitialConnector module = GetModule(moduleIdentifier);
                if(module != null) {
				    module.BackkeyPressed();
                }
            }
		}
	}
}
