/*
 * No-op interstitial connector. It initializes successfully, is never ready and ignores show and
 * back-key calls. It answers each request at once with an ERROR_NO_FILL failure, sent through the
 * manager as 'identifier#2'.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	public class InterstitialBackendDummy : InterstitialConnector
	{
		public InterstitialBackendDummy(string moduleIdentifier)
			: base(moduleIdentifier, "dummy", string.Empty)
		{
		}
		
		public override bool Init()
		{
			return true;
		}

		public override void Dispose()
		{	
		}
		
		public override void RequestInterstitial()
		{
            InterstitialManager.Instance.SendMessage(CALLBACK_FAILED_INTERSTITIAL, 
                ModuleIdentifier + "#" + ((int)InterstitialManager.Error.ERROR_NO_FILL));
		}
		
		public override bool IsInterstitialReady()
		{
			return false;
		}
		
		public override void ShowInterstitial()
		{
		}
		

		public override void BackkeyPressed() {
		}
	}
}
