/*
 * Listener interface for billing results. BillingManager's callback handlers invoke it for each
 * delegate registered under the reporting module's identifier.
 */
namespace galrerel {
    public partial class BillingManager : miberen.AbstractManager<BillingManager,
                                                                     miberen.BillingConnector,
                                                                     BillingManager.Delegate> {
        public interface Delegate {
            void OnInAppPurchaseAvailable(string moduleIdentifier, bool inAppPurchaseAvailable);
            void OnPurchaseSuccess(string moduleIdentifier, PurchaseInfo info);
            /// <summary>
            /// Restores carry the item and quantity with ERROR_NO_ERROR.
            /// </summary>
            void OnPurchaseRestored(string moduleIdentifier, PurchaseInfo info);
            /// <summary>
            /// Failures carry the error code and a quantity of zero.
            /// </summary>
            void OnPurchaseFailure(string moduleIdentifier, PurchaseInfo info);
            void OnReceivedProductInformation(string moduleIdentifier);
        }
    }
}
