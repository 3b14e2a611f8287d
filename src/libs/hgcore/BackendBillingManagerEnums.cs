/*
 * Billing error codes; they travel as integers in '#'-separated messages and are cast back, so
 * reordering members changes their meaning.
 */
namespace galrerel {
    public partial class BillingManager : miberen.AbstractManager<BillingManager,
                                                                     miberen.BillingConnector,
                                                                     BillingManager.Delegate> {
        public enum Error {
            ERROR_NO_ERROR = 0,
            ERROR_USER_CANCELED,
            ERROR_NETWORK_ERROR,
            ERROR_BILLING_NOT_SUPPORTED,
            ERROR_ITEM_UNAVAILABLE,
            /// <summary>
            /// Value 5, sent by the fallback connector for every purchase.
            /// </summary>
            ERROR_DEVELOPER_ERROR,
            ERROR_ITEM_ALREADY_OWNED,
            ERROR_ITEM_NOT_OWNED,
            ERROR_UNKNOWN
        }
    }
}
