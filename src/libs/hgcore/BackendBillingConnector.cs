/*
 * Base for billing connectors: builds the item catalog from backend configuration and stores item
 * details reported later. Init reads the numbered keys "billingmanager.consumable.item.0", ".1"
 * and so on until the first missing or empty key, marking those items consumable. It then does the
 * same for managed items. fireOnAddItemInformation fills in the name and price of items already in
 * the catalog. Subclasses implement the request methods, and their results come back through the
 * callback method names declared here.
 */
using System.Collections.Generic;

using galrerel;

namespace miberen {
    public abstract class BillingConnector : AbstractBackendConnector {
        
        /// <summary>
        /// Keyed by item identifier. Only the constructor assigns the dictionary, but its contents
        /// change during Init and when item details arrive.
        /// </summary>
        public Dictionary<string, BillingManager.PurchaseItem> AvailableItems { get; private set; }

        /// <summary>
        /// These strings match private method names in BillingManager; connectors pass them to
        /// SendMessage or to the Java configure call so those methods receive the results.
        /// </summary>
        protected const string CALLBACK_FIRE_ON_COMPLETE_TRANSACTION        = "fireOnCompleteTransaction";
        protected const string CALLBACK_FIRE_ON_FAILED_TRANSACTION          = "fireOnFailedTransaction";
        protected const string CALLBACK_FIRE_ON_RESTORE_TRANSACTION         = "fireOnRestoreTransaction";
        protected const string CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED    = "fireOnInAppPurchaseSupported";
        protected const string CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED = "fireOnReceivedItemInformationFinished";
        protected const string CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION   = "fireOnReceivedItemInformation";

        public BillingConnector(string moduleIdentifier,
                                string moduleType,
                                string moduleClass): base(moduleIdentifier,
                                                          moduleType,
                                                          moduleClass) {
            AvailableItems = new Dictionary<string, BillingManager.PurchaseItem>();
        }

        public abstract void RequestInAppPurchaseAvailable();
        public abstract void RequestItemInformation();
        public abstract void RequestRestoreTransactions();
        public abstract void RequestPurchase(string itemIdentifier);

        public override bool Init() {
            // Example: with keys item.0=coins and item.1=gems and no item.2, two items are added
            // and the loop stops at i=2. A gap such as item.0 and item.2 reads only item.0.
            int i = 0;
            while (true) {
                string consItemId = Utility.GetStringProperty(BillingManager.BACKEND_KEY_CONSUMABLE_ITEM + "." + i,
                                                              BillingManager.Instance.GetBackendData(ModuleIdentifier),
                                                              null);

                if (string.IsNullOrEmpty(consItemId)) {
                    break;
                }

                BillingManager.PurchaseItem i_ = new BillingManager.PurchaseItem(consItemId,
                                                                                 true);
                // Dictionary.Add throws ArgumentException on a repeated identifier. That includes
                // an identifier listed as both consumable and managed, and a second Init on the
                // same instance.
                AvailableItems.Add(consItemId, i_);
                i++;
            }

            // The counter restarts, because managed keys are numbered from zero on their own.
            i = 0;
            while (true) {
                string manItemId = Utility.GetStringProperty(BillingManager.BACKEND_KEY_MANAGED_ITEM + "." + i,
                                                             BillingManager.Instance.GetBackendData(ModuleIdentifier),
                                                             null);

                if (string.IsNullOrEmpty(manItemId)) {
                    break;
                }

                BillingManager.PurchaseItem i_ = new BillingManager.PurchaseItem(manItemId,
                                                                                 false);
                AvailableItems.Add(manItemId, i_);
                i++;
            }

            // Always true; subclasses decide the overall result.
            return true;
        }

        public void fireOnAddItemInformation(string itemIdentifier,
                                             string itemName,
                                             string itemPrice) {

            BillingManager.PurchaseItem pItem = null;

            // Identifiers that are not in the catalog are ignored without notice.
            if(AvailableItems.TryGetValue(itemIdentifier, out pItem)) {
                pItem.setItemName(itemName);
                pItem.setItemPrice(itemPrice);
            }
        }
    }
}
