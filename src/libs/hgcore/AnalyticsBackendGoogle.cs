/*
 * Plugin that registers the "google" analytics module type, together with a factory that creates
 * its connector.
 */
using galrerel;

namespace miberen {
    [Plugin]
    public class AnalyticsBackendGoogle {
        public static void RegisterPlugin () {
            AnalyticsManager.Instance.RegisterModuleType (new ModuleDescriptor ("google",
                                                                                CreateBackend));
            PluginRegistry.RegisterPlugin (new PluginDescriptor ("AnalyticsBackend-Google",
                                                                 "1.0.0",
                                                                 string.Empty));
        }

        /// <summary>
        /// The factory returns a Java-bridged connector bound to the class named in the string;
        /// moduleType and moduleIdentifier are passed through in swapped order to match its
        /// constructor.
        /// </summary>
        public static AnalyticsConnector CreateBackend(string moduleType, string moduleIdentifier) {
            return new AnalyticsConnectorJava(moduleIdentifier,
                                              moduleType,
                                              @"com.hg.android.cocos2dx.galrerel.AnalyticsBackendGoogle");
        }
    }
}
