/*
 * Base for virtual-currency backends: subclasses implement the two requests and report results by
 * sending the two callback message names below through VirtualCurrencyManager.
 */
namespace miberen {
    public abstract class VirtualCurrencyConnector : AbstractBackendConnector {
        protected const string CALLBACK_CURRENCY_UPDATE = "fireOnCurrencyUpdate";
        protected const string CALLBACK_OFFERWALL_CLOSED = "fireOnOfferwallClosed";

        public VirtualCurrencyConnector(string moduleIdentifier, string moduleType, string moduleClass)
            : base(moduleIdentifier, moduleType, moduleClass) {
        }

        public abstract void RequestCurrencyUpdate();
        public abstract void RequestOffers();
    }
}
