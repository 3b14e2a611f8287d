/*
 * Public billing API. Each request runs only when the manager is initialized and GetModule finds a
 * connector for the given identifier; otherwise the call is dropped without notice. Results do not
 * return here: they arrive later as callbacks to the registered Delegate objects.
 */
using System.Collections.Generic;

using UnityEngine;

using miberen;

namespace galrerel
{
    [Plugin]
    public partial class BillingManager : AbstractManager<BillingManager,
                                                          BillingConnector,
                                                          BillingManager.Delegate> {
        /// <summary>
        /// Prefixes for catalog keys in the backend data; BillingConnector.Init appends ".0", ".1"
        /// and so on.
        /// </summary>
        public const string BACKEND_KEY_CONSUMABLE_ITEM = "billingmanager.consumable.item";
        public const string BACKEND_KEY_MANAGED_ITEM = "billingmanager.managed.item";

        public BillingManager() {
        }

        public void RequestInAppPurchaseAvailable(string moduleIdentifier = null) {
            if(IsInitialized) {
                BillingConnector con = GetModule(moduleIdentifier);

                if(con != null) {
                    con.RequestInAppPurchaseAvailable();
                }
            }
        }

        public void RequestRestoreTransactions(string moduleIdentifier = null) {
            if (IsInitialized) {
                BillingConnector con = GetModule (moduleIdentifier);

                if (con != null) {
                    con.RequestRestoreTransactions ();
                }
            }
        }

        public void RequestPurchase(string itemId,
                                    string moduleIdentifier = null) {
            if (IsInitialized) {
                BillingConnector con = GetModule (moduleIdentifier);

                if (con != null) {
                    con.RequestPurchase (itemId);
                }
            }
        }

        public void RequestItemInformation(string moduleIdentifier = null) {
            if (IsInitialized) {
                BillingConnector con = GetModule (moduleIdentifier);

                if (con != null) {
                    con.RequestItemInformation ();
                }
            }
        }

        /// <summary>
        /// Returns the connector's own dictionary, so callers that change it change the catalog.
        /// Otherwise it returns a new empty dictionary and never null.
        /// </summary>
        public Dictionary<string, PurchaseItem> GetAvailableItems(string moduleIdentifier = null) {
            if (IsInitialized) {
                BillingConnector con = GetModule (moduleIdentifier);

                if (con != null) {
                    return con.AvailableItems;
                }
            }

            return new Dictionary<string, PurchaseItem>();
        }

        /// <summary>
        /// Supplies the fallback connector that reports billing unsupported and fails every
        /// purchase.
        /// </summary>
        protected override BillingConnector CreateDummyConnector(string moduleIdentifier) {
            return new BillingBackendDummy(moduleIdentifier);
        }
    }
}
