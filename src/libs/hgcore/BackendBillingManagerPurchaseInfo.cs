/*
 * Mutable result record passed to billing delegates; the constructor defaults to no error and zero
 * quantity.
 */
namespace galrerel {
    public partial class BillingManager : miberen.AbstractManager<BillingManager,
                                                                     miberen.BillingConnector,
                                                                     BillingManager.Delegate> {
        public class PurchaseInfo {
            public string itemIdentifier;
            public Error errorCode;
            public int quantity;

            public PurchaseInfo () {
                errorCode = Error.ERROR_NO_ERROR;
                quantity = 0;
            }
        }
    }
}
