/*
 * JNI bridge for billing that drives one shared Java billing class. The first Init creates that
 * class and configures it with the BillingManager object's name and the six callback method names.
 * The request methods return nothing, so their outcomes can reach C# only through those callbacks.
 * Every Init then loads the item catalog through base.Init and registers the module with the Java
 * side.
 */
using UnityEngine;

namespace miberen {
    internal class BillingConnectorJava : BillingConnector {
        public BillingConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) :
            base(moduleIdentifier, moduleType, moduleClass) {
        }

        /// <summary>
        /// Shared by all billing modules. The first Init creates it, and the other methods need it
        /// to exist.
        /// </summary>
        private static AndroidJavaClass sManagerClass = null;

        public override bool Init () {
            if (sManagerClass == null) {
                sManagerClass = new AndroidJavaClass ("com.hg.android.cocos2dx.galrerel.BillingManager");

                sManagerClass.CallStatic ("configure",
                                          galrerel.BillingManager.Instance.name,
                                          CALLBACK_FIRE_ON_COMPLETE_TRANSACTION,
                                          CALLBACK_FIRE_ON_FAILED_TRANSACTION,
                                          CALLBACK_FIRE_ON_RESTORE_TRANSACTION,
                                          CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED,
                                          CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED,
                                          CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION);
            }

            // Its result is ignored. It fills AvailableItems before Java init, because
            // fireOnAddItemInformation drops identifiers it does not know.
            base.Init ();

            return sManagerClass.CallStatic<bool> ("init",
                                                   ModuleIdentifier,
                                                   ModuleClass,
                                                   convertDictionary (galrerel.BillingManager.Instance.GetBackendData (ModuleIdentifier)));
        }

        public override void Dispose () {
            sManagerClass.CallStatic ("dispose",
                                      ModuleIdentifier);
        }

        public override void RequestInAppPurchaseAvailable() {
            // The Java method name ends in "Supported", while the C# method name ends in
            // "Available".
            sManagerClass.CallStatic ("requestInAppPurchaseSupported",
                                      ModuleIdentifier);
        }

        public override void RequestItemInformation(){
            sManagerClass.CallStatic ("requestItemInformation",
                                      ModuleIdentifier);
        }

        public override void RequestRestoreTransactions() {
            // The Java side calls this "requestRestorePurchases"; restored items arrive through
            // fireOnRestoreTransaction.
            sManagerClass.CallStatic ("requestRestorePurchases",
                                      ModuleIdentifier);
        }

        public override void RequestPurchase(string itemIdentifier) {
            sManagerClass.CallStatic ("requestPurchase",
                                      ModuleIdentifier,
                                      itemIdentifier);
        }
    }
}
