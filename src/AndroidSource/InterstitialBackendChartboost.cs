/*
 * Registers an interstitial module type whose factory binds a Java interstitial connector to a
 * fixed Java backend class, then records the plugin descriptor.
 */
using UnityEngine;

namespace miberen
{
    [Plugin]
    public class InterstitialBackendChartboost
    {
        public static void RegisterPlugin()
        {
            galrerel.InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("chartboost", CreateBackend));
	        
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("InterstitialdBackend-Chartboost", "1.0.0", string.Empty));
        }

        public static miberen.InterstitialConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new miberen.InterstitialConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.InterstitialBackendChartboost");
        }
    }
}
