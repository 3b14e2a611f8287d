/*
 * Registers an interstitial module type whose factory returns a Java interstitial connector bound
 * to one fixed Java backend class, and records the plugin descriptor.
 */
using UnityEngine;

namespace miberen
{
    [Plugin]
    public class InterstitialBackendAdmob
    {
        public static void RegisterPlugin()
        {
            galrerel.InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("admob", CreateBackend));
	        
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("InterstitialdBackend-AdMob", "1.0.0", string.Empty));
        }

        public static miberen.InterstitialConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new miberen.InterstitialConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.InterstitialBackendAdmob");
        }
    }
}
