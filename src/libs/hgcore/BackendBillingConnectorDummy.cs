/*
 * Fallback billing connector that answers requests by sending BillingManager the same callback
 * messages a native backend would. It reports billing as unsupported, finishes item information
 * with no items, and fails every purchase. Init skips base.Init, so AvailableItems stays empty.
 */
using galrerel;

namespace miberen {
    public class BillingBackendDummy : BillingConnector {
        public BillingBackendDummy(string moduleIdentifier) :
            base(moduleIdentifier, "dummy", string.Empty) {
        }

        public override bool Init () {
            return true;
        }

        public override void Dispose () {
        }

        public override void RequestInAppPurchaseAvailable() {
            // fireOnInAppPurchaseSupported parses "#false" with bool.Parse, so delegates receive
            // false.
            BillingManager.Instance.SendMessage (CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED,
                                                 ModuleIdentifier + "#false");
        }

        public override void RequestItemInformation() {
            BillingManager.Instance.SendMessage (CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED,
                                                 ModuleIdentifier);
        }

        /// <summary>
        /// Empty, so delegates never receive OnPurchaseRestored from this connector.
        /// </summary>
        public override void RequestRestoreTransactions() {
        }

        public override void RequestPurchase(string itemIdentifier) {
            // Builds "module#item#5", because ERROR_DEVELOPER_ERROR is the sixth enum member,
            // counting from ERROR_NO_ERROR = 0.
            BillingManager.Instance.SendMessage(CALLBACK_FIRE_ON_FAILED_TRANSACTION,
                                                ModuleIdentifier + "#" +
                                                itemIdentifier + "#" +
                                                ((int)BillingManager.Error.ERROR_DEVELOPER_ERROR));
        }
    }
}
