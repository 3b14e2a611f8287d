/*
 * One catalog item. Its identifier and consumable flag are fixed at construction; its display name
 * and price start empty. fireOnAddItemInformation fills them later. The price is kept as the
 * string received, with no numeric parsing.
 */
namespace galrerel {
    public partial class BillingManager : miberen.AbstractManager<BillingManager,
                                                                     miberen.BillingConnector,
                                                                     BillingManager.Delegate> {
        public class PurchaseItem {
            private string itemIdentifier_;
            private bool isConsumeable_;
            private string itemName_;
            private string itemPrice_;

            public PurchaseItem(string itemIdentifier,
                                bool isConsumeable) {
                itemIdentifier_ = itemIdentifier;
                isConsumeable_ = isConsumeable;
                // Stays empty for any item the backend never reports.
                itemName_ = string.Empty;
                itemPrice_ = string.Empty;
            }

            public string getItemIdentifier() {
                return itemIdentifier_;
            }

            public bool getIsConsumeable() {
                return isConsumeable_;
            }

            public string getItemName() {
                return itemName_;
            }

            public void setItemName(string itemName) {
                itemName_ = itemName;
            }

            public string getItemPrice() {
                return itemPrice_;
            }

            public void setItemPrice(string itemPrice) {
                itemPrice_ = itemPrice;
            }
        }
    }
}
