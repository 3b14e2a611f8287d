/*
 * Forwards currency-update and offer requests to a virtual currency module and passes the module's
 * replies to each delegate that GetDelegates returns for it. A request is dropped while the
 * manager is uninitialized or when GetModule finds no module.
 */
using miberen;

namespace galrerel {
    [Plugin] public class VirtualCurrencyManager : AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate> {
        public interface Delegate {
            void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins);
            void OnOfferwallClosed(string moduleIdentifier);
        }

        public void RequestCurrencyUpdate(string moduleIdentifier = null) {
            if (IsInitialized) {
                VirtualCurrencyConnector module = GetModule(moduleIdentifier);
                if (module != null) {
                    module.RequestCurrencyUpdate();
                }
            }
        }

        public void RequestOffers(string moduleIdentifier = null) {
            if (IsInitialized) {
                VirtualCurrencyConnector module = GetModule(moduleIdentifier);
                if (module != null) {
                    module.RequestOffers();
                }
            }
        }

        /// <summary>
        /// Records this manager in PluginRegistry under its name and version.
        /// </summary>
        public static void RegisterPlugin() {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("VirtualCurrencyManager", "1.0.0", string.Empty));
        }

        /// <summary>
        /// Parses "identifier#delta"; for example, "wall#25" reports a change of 25 coins for
        /// module "wall". A negative delta parses as well, but a string without # throws at arr[1].
        /// </summary>
        private void fireOnCurrencyUpdate(string args) {
            string[] arr = args.Split('#');
            string moduleIdentifier = arr[0];
            int deltaCoins = int.Parse(arr[1]);
            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnCurrencyUpdate(moduleIdentifier, deltaCoins);
            }
        }

        private void fireOnOfferwallClosed(string moduleIdentifier) {
            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnOfferwallClosed(moduleIdentifier);
            }
        }

        /// <summary>
        /// Builds the fallback module for the given identifier as a VirtualCurrencyBackendDummy.
        /// </summary>
        protected override VirtualCurrencyConnector CreateDummyConnector(string moduleIdentifier) {
            return new VirtualCurrencyBackendDummy(moduleIdentifier);
        }
    }
}
