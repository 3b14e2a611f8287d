/*
 * Fans requests out to the virtual-currency backends listed in its config. Init reads the list,
 * becomes the delegate of each listed module and builds a weighted, shuffled rotation.
 * RequestOffers takes one rotation entry per call, and RequestCurrencyUpdate asks each non-dummy
 * backend. Results come back under this module's own identifier.
 */
using System.Collections.Generic;
using galrerel;

namespace miberen {
    [Plugin] public class VirtualCurrencyBackendMetaConfig : VirtualCurrencyConnector, VirtualCurrencyManager.Delegate {
        private List<string> platforms = new List<string>();
        private List<string> backendList = new List<string>();
        private int currentBackendIndex_ = -1;

        public VirtualCurrencyBackendMetaConfig(string moduleIdentifier, string moduleType, string moduleClass)
            : base(moduleIdentifier, moduleType, moduleClass) {
        }

        /// <summary>
        /// Registers the factory for module type "metaconfig" and the plugin descriptor.
        /// </summary>
        public static void RegisterPlugin() {
            VirtualCurrencyManager.Instance.RegisterModuleType(new ModuleDescriptor("metaconfig", new ModuleDescriptor.factoryFunc(CreateBackend)));
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("VirtualCurrencyBackend-MetaConfig", "1.0.0", string.Empty));
        }

        public static VirtualCurrencyConnector CreateBackend(string moduleType, string moduleIdentifier) {
            return new VirtualCurrencyBackendMetaConfig(moduleIdentifier, moduleType, string.Empty);
        }

        public override bool Init() {
            Dictionary<string, string> config = VirtualCurrencyManager.Instance.GetBackendData(ModuleIdentifier);

            System.Random random = new System.Random();
            int backendKeyIndex = 0;
            string platform = Utility.GetStringProperty("backend." + backendKeyIndex, config, null);
            // Reads backend.0, backend.1, ... until a key is missing or empty, so a gap ends the
            // list.
            while (!string.IsNullOrEmpty(platform)) {
                VirtualCurrencyConnector module = VirtualCurrencyManager.Instance.GetModule(platform);
                // Dummy backends join neither list but still get this object as delegate.
                if (module.GetType() != typeof(VirtualCurrencyBackendDummy)) {
                    platforms.Add(platform);
                    int weight = Utility.GetIntegerProperty(platform + ".weight", config, 0);
                    // Inserting each copy at a random slot makes weight the share of offer
                    // requests: a.weight 2 and b.weight 1 could give [a, b, a]. Weight 0 means
                    // currency updates only.
                    for (int h = 0; h < weight; h++) {
                        backendList.Insert(random.Next(backendList.Count + 1), platform);
                    }
                }

                VirtualCurrencyManager.Instance.AddDelegate(this, platform);

                backendKeyIndex++;
                platform = Utility.GetStringProperty("backend." + backendKeyIndex, config, null);
            }

            return true;
        }

        public override void Dispose() {
        }

        public override void RequestCurrencyUpdate() {
            foreach (string platform in platforms) {
                VirtualCurrencyManager.Instance.RequestCurrencyUpdate(platform);
            }
        }

        public override void RequestOffers() {
            if (backendList.Count > 0) {
                // Starts from -1, so indexes run 0, 1, 2, 0 for three entries.
                currentBackendIndex_ = (currentBackendIndex_ + 1) % backendList.Count;
                VirtualCurrencyManager.Instance.RequestOffers(backendList[currentBackendIndex_]);
            } else {
                // No weighted backend: the close is reported at once.
                VirtualCurrencyManager.Instance.SendMessage(CALLBACK_OFFERWALL_CLOSED, ModuleIdentifier);
            }
        }

        public void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins) {
            // Sends this module's identifier, '#', and the delta, e.g. "...#5"; the reporting
            // backend's identifier is dropped.
            VirtualCurrencyManager.Instance.SendMessage(CALLBACK_CURRENCY_UPDATE, ModuleIdentifier + "#" + deltaCoins);
        }

        public void OnOfferwallClosed(string moduleIdentifier) {
            VirtualCurrencyManager.Instance.SendMessage(CALLBACK_OFFERWALL_CLOSED, ModuleIdentifier);
        }
    }
}
