/*
 * A virtual-currency backend that does nothing: Init always succeeds, currency updates are
 * ignored, and an offer request is answered at once with the offerwall-closed callback.
 */
using galrerel;

namespace miberen {
    public class VirtualCurrencyBackendDummy : VirtualCurrencyConnector {
        public VirtualCurrencyBackendDummy(string moduleIdentifier)
            : base(moduleIdentifier, "dummy", string.Empty) {
        }

        public override bool Init() {
            return true;
        }

        public override void Dispose() {
        }

        /// <summary>
        /// Sends nothing, so no currency update follows.
        /// </summary>
        public override void RequestCurrencyUpdate() {
        }

        // no offerwall to show: it closes at once
        public override void RequestOffers() {
            VirtualCurrencyManager.Instance.SendMessage(CALLBACK_OFFERWALL_CLOSED, ModuleIdentifier);
        }
    }
}
