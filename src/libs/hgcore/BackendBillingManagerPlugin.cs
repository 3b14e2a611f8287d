/*
 * Receives the billing messages that connectors send by method name and passes them on as delegate
 * calls. Each message is one string of '#'-separated fields with the module identifier first. Each
 * transaction handler parses the fields into a PurchaseInfo or a bool and notifies every delegate
 * of that module. Item information instead updates the connector's catalog entry. A message with
 * too few fields throws IndexOutOfRangeException, and non-numeric numbers throw FormatException,
 * in both cases before any delegate runs.
 */
using System;

using UnityEngine;

namespace galrerel {
    public partial class BillingManager : miberen.AbstractManager<BillingManager,
                                                               miberen.BillingConnector,
                                                               BillingManager.Delegate> {

        public static void RegisterPlugin () {
            PluginRegistry.RegisterPlugin (new PluginDescriptor ("BillingManager",
                                                                 "1.0.0",
                                                                 string.Empty));
        }

        /// <summary>
        /// Example: "billing#coins#3" gives module "billing", item "coins" and quantity 3.
        /// </summary>
        private void fireOnCompleteTransaction(string args) {
            string[] strings = args.Split('#');
            string moduleIdentifier = strings[0];
            PurchaseInfo info = new PurchaseInfo ();
            info.itemIdentifier = strings[1];
            info.quantity = int.Parse (strings[2]);
            info.errorCode = Error.ERROR_NO_ERROR;

            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnPurchaseSuccess (moduleIdentifier, info);
            }
        }

        /// <summary>
        /// Example: "billing#coins#1" gives ERROR_USER_CANCELED; the quantity is always 0 here.
        /// </summary>
        private void fireOnFailedTransaction(string args) {
            string[] strings = args.Split('#');
            string moduleIdentifier = strings[0];
            PurchaseInfo info = new PurchaseInfo ();
            info.itemIdentifier = strings[1];
            info.errorCode = (Error)int.Parse (strings[2]);
            info.quantity = 0;

            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnPurchaseFailure (moduleIdentifier, info);
            }
        }

        /// <summary>
        /// Same fields as a completed transaction; only the delegate method differs.
        /// </summary>
        private void fireOnRestoreTransaction(string args) {
            string[] strings = args.Split('#');
            string moduleIdentifier = strings[0];
            PurchaseInfo info = new PurchaseInfo ();
            info.itemIdentifier = strings[1];
            info.quantity = int.Parse (strings[2]);
            info.errorCode = Error.ERROR_NO_ERROR;

            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnPurchaseRestored (moduleIdentifier, info);
            }
        }

        private void fireOnInAppPurchaseSupported(string args) {
            string[] strings = args.Split('#');
            string moduleIdentifier = strings[0];
            // bool.Parse accepts "true" or "false" in any letter case and throws on other text.
            bool supported = bool.Parse (strings[1]);
            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
                d.OnInAppPurchaseAvailable (moduleIdentifier, supported);
            }
        }

        /// <summary>
        /// The whole message is the module identifier and is not split, matching the fallback
        /// connector, which sends ModuleIdentifier alone.
        /// </summary>
        private void fireOnReceivedItemInformationFinished(string moduleIdentifier)
        {
            foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnReceivedProductInformation(moduleIdentifier);
            }
        }

        /// <summary>
        /// Expects "module#item#name#price". A name or price containing '#' is cut at that mark,
        /// because only the first four fields are read.
        /// </summary>
        private void fireOnReceivedItemInformation(string args) {
            string[] strings = args.Split ('#');
            string moduleIdentifier = strings[0];
            string itemIdentifier = strings[1];
            string itemName = strings[2];
            string itemPrice = strings[3];

            // When no connector has this identifier, the information is dropped.
            miberen.BillingConnector backend = GetModule(moduleIdentifier);
            if(backend != null) {
                backend.fireOnAddItemInformation(itemIdentifier, itemName, itemPrice);
            }
        }
    }
}
