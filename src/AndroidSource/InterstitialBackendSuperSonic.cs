/*
 * Registers an interstitial module type served by a Java connector on a fixed Java class, and
 * records a descriptor that carries a disclaimer text key as its third argument.
 */
using UnityEngine;

namespace miberen
{
    [Plugin]
    public class InterstitialBackendSuperSonic
    {
        public static void RegisterPlugin()
        {
            galrerel.InterstitialManager.Instance.RegisterModuleType(new ModuleDescriptor("supersonic", CreateBackend));
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("InterstitialdBackend-SuperSonic", "1.0.0", "T_INFO_DISCLAIMER_SUPERSONIC"));
        }

        public static miberen.InterstitialConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new miberen.InterstitialConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.InterstitialBackendSuperSonic");
        }
    }
}
