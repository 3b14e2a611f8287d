/*
 * Acts as one interstitial module that spreads requests over other modules listed in its backend
 * configuration. Init reads the listed platforms and registers itself as their listener. It then
 * builds a list in which each platform appears as many times as its weight, and shuffles that
 * list. A request walks the list from the current position, skipping platforms that already failed
 * during the same request, and forwards the call through the manager. Events from the listened
 * platforms are re-sent under this module's own identifier, so callers see a single module.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using galrerel;

namespace miberen
{
	[Plugin] public class InterstitialBackendMetaConfig : InterstitialConnector, InterstitialManager.Delegate
	{
		public InterstitialBackendMetaConfig(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			// With a limit of 2, a failed request gets exactly one fallback: the first failure
			// tries another platform, and the second reports failure.
			this.maxRetryCount_ = 2;
			this.currentRetryCount_ = 0;
			this.currentBackendIndex_ = 0;
			this.backendList = new List<string>();
			this.failedItems = new List<string>();
		}
		
		public static new void RegisterPlugin()
		{
			InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("metaconfig", new ModuleDescriptor.factoryFunc(CreateBackend)));
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("InterstitialdBackend-MetaConfig", "1.0.0", string.Empty));
		}
		
		public static InterstitialConnector CreateBackend(string moduleType, string moduleIdentifier)
		{
			return new InterstitialBackendMetaConfig(moduleIdentifier, moduleType, string.Empty);
		}
		
		public override bool Init()
		{
			Dictionary<string, string> config = InterstitialManager.Instance.GetBackendData(ModuleIdentifier);

			List<string> iplatforms = new List<string>();
			List<int> iweights = new List<int>();
			string defaultValue = null;
			Int32 defaultWeight = 0;
						
			// Determine the weight of each platform from the metaconfig and save both in a list
			int backendKeyIndex = 0;
			// Keys are read as backend.0, backend.1 and so on. The loop stops at the first missing
			// or empty entry, so a gap in the numbering ends the list.
			string key = "backend." + backendKeyIndex;
			string platform = Utility.GetStringProperty(key, config, defaultValue);
			while (!string.IsNullOrEmpty(platform)) {
				InterstitialConnector module = InterstitialManager.Instance.GetModule(platform);
				// Dummy modules are kept out of the rotation but are still registered for events
				// below.
				if (module.GetType() != typeof(InterstitialBackendDummy)) {
					iplatforms.Add(platform);
					// A platform without a weight entry gets 0 and so never appears in the
					// rotation.
					iweights.Add(Utility.GetIntegerProperty(platform + ".weight", config, defaultWeight));
				}
				
				InterstitialManager.Instance.AddDelegate(this, platform);
				
				backendKeyIndex++;
				key = "backend." + backendKeyIndex;
				platform = Utility.GetStringProperty(key, config, defaultValue);
			}
			
			// Expands weights into repetitions: x with weight 2 and y with weight 1 give [x, x,
			// y].
			for (int j = 0, m = iplatforms.Count; j < m; j++) {
				int weight = iweights[j];
				for (int h = 0; h < weight; h++) {
					backendList.Add(iplatforms[j]);
				}
			}
			
			
			// Shuffle platform list
			currentBackendIndex_ = -1;
			// Fisher–Yates shuffle. The index was set to -1 so that the first selectNextPlatform
			// call lands on position 0.
			if (backendList.Count > 0) {
				System.Random random = new System.Random();
			    int n = backendList.Count;
			    while (n > 1) {
			        n--;
			        int k = random.Next(n + 1);
			        string value = backendList[k];
			        backendList[k] = backendList[n];
			        backendList[n] = value;
			    }
				
				// Use first platform of the list as first.
				currentPlatform = backendList[0];
			}

			return true;
		}

		public override void Dispose()
		{
				
		}
		
		public override void RequestInterstitial()
		{
			// Each request starts fresh: earlier failures are cleared, the next position in the
			// rotation is taken and the retry count is reset. With an empty rotation, the caller
			// gets ERROR_NO_FILL under this module's identifier.
			if (backendList.Count > 0) {
				failedItems.Clear();
				selectNextPlatform();
				currentRetryCount_ = 0;
				if (!string.IsNullOrEmpty(currentPlatform)) {
					InterstitialManager.Instance.RequestInterstitial(currentPlatform);
					return;
				}
			}
			InterstitialManager.Instance.SendMessage(CALLBACK_FAILED_INTERSTITIAL,  
                ModuleIdentifier + "#" + ((int)InterstitialManager.Error.ERROR_NO_FILL));
		}
		
		public override bool IsInterstitialReady()
		{
		    if (backendList.Count > 0 && !string.IsNullOrEmpty(currentPlatform)) {
		    	return InterstitialManager.Instance.IsInterstitialReady(currentPlatform);
		    }
		    return false;
		}

		public override void ShowInterstitial()
		{
		    if (backendList.Count > 0 && !string.IsNullOrEmpty(currentPlatform)) {
		    	InterstitialManager.Instance.ShowInterstitial(currentPlatform);
		    } else {
		    	// With nothing to show, a dismiss event is sent so that listeners still receive a
		    	// dismissal.
		    	InterstitialManager.Instance.SendMessage(CALLBACK_DISMISS_INTERSTITIAL, ModuleIdentifier);
		    }
		}

		/// <summary>
		/// The platform identifier passed in is ignored; this and the following events are re-sent
		/// under this module's identifier.
		/// </summary>
		public void OnInterstitialReceived(string moduleIdentifier)
		{
            InterstitialManager.Instance.SendMessage(CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED, 
                ModuleIdentifier);
		}
		
		public void OnRewardedInterstitialReceived(string moduleIdentifier, Int32 reward)
		{
            InterstitialManager.Instance.SendMessage(CALLBACK_REWARDED_INTERSTITIAL_RECEIVED, 
                ModuleIdentifier + "#" + reward);
		}
		
		public void OnRewardedInterstitialFinished(string moduleIdentifier, Int32 reward)
		{
            InterstitialManager.Instance.SendMessage(CALLBACK_REWARDED_INTERSTITIAL_FINISHED, 
                ModuleIdentifier + "#" + reward);
		}

		public void OnFailedToReceiveInterstitial(string moduleIdentifier, InterstitialManager.Error errorCode)
		{
			// The failed platform's name goes into failedItems, so every copy of it in the
			// rotation is skipped. Example: the rotation is [x, x, y] and x fails, giving count 1,
			// so x is marked and y is requested. If y then fails, the count reaches 2 and the
			// error is forwarded.
			currentRetryCount_++;
			
			if (currentRetryCount_ < maxRetryCount_) {
				failedItems.Add(currentPlatform);
				selectNextPlatform();
				if (!string.IsNullOrEmpty(currentPlatform)) {
					InterstitialManager.Instance.RequestInterstitial(currentPlatform);
					return;
				}
			}
            InterstitialManager.Instance.SendMessage(CALLBACK_FAILED_INTERSTITIAL, 
                ModuleIdentifier + "#" + ((int)errorCode));
		}
		
		public void OnPresentInterstitial(string moduleIdentifier) {
            InterstitialManager.Instance.SendMessage(CALLBACK_PRESENT_INTERSTITIAL, 
                ModuleIdentifier);
		}
		
		public void OnInterstitialDismissed(string moduleIdentifier) {
            InterstitialManager.Instance.SendMessage(CALLBACK_DISMISS_INTERSTITIAL, 
                ModuleIdentifier);
		}

		public void OnLeaveApplication(string moduleIdentifier) {
            InterstitialManager.Instance.SendMessage(CALLBACK_LEAVE_APPLICATION, 
                ModuleIdentifier);
		}

		/// <summary>
		/// Advances one position, wraps past the end, then scans at most one full cycle using p %
		/// count. Example: with count 3, index 2 becomes 3, wraps to 0, and positions 0, 1, 2 are
		/// checked. If every entry has failed, or the list is empty, currentPlatform becomes null.
		/// </summary>
		private void selectNextPlatform()
		{
			currentBackendIndex_++;
			
			int count = backendList.Count;
			if (currentBackendIndex_ >= count) {
				currentBackendIndex_ = 0;
			}
			for (int p = currentBackendIndex_; p < currentBackendIndex_ + count; p++) {
				string nextPlatform = backendList[p % count];
				if (failedItems.Contains(nextPlatform)) { 
					continue; 
				}
				currentPlatform = nextPlatform;
				return;
			}
			// No platform found
			currentPlatform = null;
		}
		
		public override void BackkeyPressed() {
		}
		
		private int maxRetryCount_;

		private int currentRetryCount_;
		
		private	int currentBackendIndex_;
		
		private string currentPlatform;
		
		private List<string> backendList;
		
		private List<string> failedItems;
	}
}
