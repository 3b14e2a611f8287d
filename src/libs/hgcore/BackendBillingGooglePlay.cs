/*
 * Plugin that registers a "googleplay" module type with BillingManager and records itself in
 * PluginRegistry. The factory for that type builds a BillingConnectorJava bound to a fixed Java
 * backend class name.
 */
using UnityEngine;

using galrerel;

namespace miberen {
    [Plugin]
    public class BillingBackendGooglePlay {
        public BillingBackendGooglePlay() {
        }

        public static void RegisterPlugin () {
            BillingManager.Instance.RegisterModuleType (new ModuleDescriptor ("googleplay",
                                                                              CreateBackend));
            PluginRegistry.RegisterPlugin (new PluginDescriptor ("BillingBackend-GooglePlay",
                                                                 "1.0.0",
                                                                 string.Empty));
        }

        /// <summary>
        /// The requested module type is passed through unchanged; only the Java class name is fixed
        /// here.
        /// </summary>
        public static BillingConnector CreateBackend(string moduleType, string moduleIdentifier) {
            return new BillingConnectorJava(moduleIdentifier,
                                            moduleType,
                                            @"com.hg.android.cocos2dx.galrerel.BillingBackendGooglePlay");
        }
    }
}
