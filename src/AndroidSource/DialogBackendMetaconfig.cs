/*
 * Spreads dialog requests across several other dialog modules by weight. Init reads the module
 * list and the weights from this module's backend data, and expands them into a shuffled list with
 * one entry per weight unit. Each RequestDialog moves one step through that list and asks the
 * manager to show the dialog on the chosen module. When a module refuses, it tries modules that
 * have not yet failed. Button presses on the listed modules are re-sent to the manager under this
 * module's own identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace miberen
{
    [Plugin]
    public class DialogBackendMetaconfig : DialogConnector, galrerel.DialogManager.Delegate
    {

        /// <summary>
        /// Registers the "metaconfig" module type, built by CreateBackend, and records the plugin
        /// descriptor.
        /// </summary>
        public static void RegisterPlugin()
        {
            galrerel.DialogManager.Instance.RegisterModuleType(new ModuleDescriptor("metaconfig", CreateBackend));
            
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("DialogBackend-MetaConfig", "1.0.0", string.Empty));
        }

        public static miberen.DialogConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new DialogBackendMetaconfig(moduleIdentifier, moduleType);
        }

        public DialogBackendMetaconfig(string moduleIdentifier, string moduleType) : base(moduleIdentifier, moduleType, string.Empty)
        {
            // At most two modules are tried per request, and the first attempt counts as one of
            // them.
            maxRetryCount_ = 2;
            currentRetryCount_ = 0;
            
            currentBackendIndex_ = 0;
            backendList = new List<string>();
            failedItems = new List<string>();
        }

        public override bool Init()
        {
            Dictionary<string, string> backendData = galrerel.DialogManager.Instance.GetBackendData(ModuleIdentifier);
            List<string> mediationPlatforms = new List<string>();
            List<int> percentages = new List<int>();
            int count = 0;
            string platformKey = "backend." + count;
            string platform = galrerel.Utility.GetStringProperty(platformKey, backendData, null);

            // Reads "backend.0", "backend.1" and so on until the first missing or empty entry, so
            // a gap in the numbering ends the list.
            while (!string.IsNullOrEmpty(platform))
            {
                DialogConnector connection = galrerel.DialogManager.Instance.GetModule(platform);
                // Modules that resolve to the dummy backend get no weight and are never selected,
                // but the delegate is still added for them below.
                if (connection.GetType() != typeof(DialogBackendDummy))
                { 
                    mediationPlatforms.Add(platform);
                    // A missing weight counts as 0, which also keeps the module out of the
                    // selection list.
                    percentages.Add(galrerel.Utility.GetIntegerProperty(platform + ".weight", backendData, 0));
                }
                galrerel.DialogManager.Instance.AddDelegate(this, platform);

                count++;
                platformKey = "backend." + count;
                platform = galrerel.Utility.GetStringProperty(platformKey, backendData, null);
            }

            for (int i = 0, max = mediationPlatforms.Count; i < max; i++)
            {
                // Weights become repetitions: weights A=3 and B=1 give A, A, A, B, so A is chosen
                // three times as often as B.
                for (int weight = percentages[i], j = 0; j < weight; j++)
                {
                    backendList.Add(mediationPlatforms[i]);
                }
            }

            currentBackendIndex_ = -1; //Will be incremented when we select random platform
            if (backendList.Count > 0)
            {
                // Ordering by fresh random Guids shuffles the weighted list once per Init.
                backendList = backendList.OrderBy(item => System.Guid.NewGuid()).ToList();
                currentPlatform = backendList[0];
            }

            return true;
        }

        public override void Dispose()
        {
        }

        public override bool RequestDialog(galrerel.DialogManager.RequestType requestType)
        {
            if (backendList.Count > 0)
            {
                bool result = false;
                // Failures are tracked for one request only, so a module that refused last time
                // can be chosen again.
                failedItems.Clear();
                // Each request first moves one position through the shuffled list, so the starting
                // module rotates from one request to the next.
                selectNextPlatform();
                currentRetryCount_ = 0;
                if (!string.IsNullOrEmpty(currentPlatform))
                {
                    // Stops on success, after maxRetryCount_ attempts, or when no module is left
                    // that has not failed.
                    while (!result && currentRetryCount_ < maxRetryCount_ && !string.IsNullOrEmpty(currentPlatform))
                    {
                        result = galrerel.DialogManager.Instance.RequestDialog(requestType, currentPlatform);
                        currentRetryCount_++;
                        if (!result)
                        {
                            failedItems.Add(currentPlatform);
                            selectNextPlatform();
                        }
                    } 
                    return result;
                }
            }
            return false;
        }

        public override void OnDialogButtonClicked(int buttonNumber)
        {
        }

        /// <summary>
        /// Delegate callback for the listed modules. The incoming identifier is not used; the press
        /// is re-fired as "&lt;this module's identifier&gt;#&lt;button&gt;" through a Unity message
        /// to the manager object's fireOnDialogButtonPressed.
        /// </summary>
        public void OnDialogButtonPressed(string moduleIdentifier, int buttonNumber)
        {
            GameObject manager = GameObject.Find("galrerel::DialogManager");
            manager.SendMessage(CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED, ModuleIdentifier + "#" + buttonNumber);
        }

        #region mediation logic

        private int maxRetryCount_;
        private int currentRetryCount_;
        private int currentBackendIndex_;
        private string currentPlatform;
        private List<string> backendList;
        private List<string> failedItems;

        private void selectNextPlatform()
        {
            // The index moves exactly one step per call and wraps to 0 past the end; skipping
            // failed entries below does not move it further.
            currentBackendIndex_++;
            int count = backendList.Count;
            if (currentBackendIndex_ >= count)
            { //Start from the beginning
                currentBackendIndex_ = 0; 
            }
            // Scans every entry once, starting at the index and wrapping with modulo. Example:
            // with A, A, B, index 0 and A failed, positions 0 and 1 are skipped and B is chosen.
            for (int i = currentBackendIndex_; i < currentBackendIndex_ + count; i++)
            {
                string platform = backendList[i % count];
                if (failedItems.Contains(platform))
                {
                    continue;
                }
                currentPlatform = platform;
                return;
            }

            // Null tells RequestDialog that every module in the list has failed.
            currentPlatform = null;
        }

        #endregion

    }
}
