/*
 * Registers an interstitial module type backed by a Java connector on a fixed Java class, and
 * records a descriptor that carries a disclaimer text key instead of an empty string.
 */
using UnityEngine;

namespace miberen
{
    [Plugin]
    public class InterstitialBackendSponsorpay
    {
        public static void RegisterPlugin()
        {
            galrerel.InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("sponsorpay", CreateBackend));
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("InterstitialdBackend-Sponsorpay", "1.0.0", "T_INFO_DISCLAIMER_SPONSORPAY"));
        }
        
        public static miberen.InterstitialConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new miberen.InterstitialConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.InterstitialBackendSponsorpay");
        }
    }
}
