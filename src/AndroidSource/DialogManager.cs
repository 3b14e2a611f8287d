/*
 * Dialog manager that routes show requests to dialog modules by their identifier. Button presses
 * arrive as a Unity message string and are passed first to the module, then to the delegates
 * registered for it.
 */
using System;

using UnityEngine;

namespace galrerel
{
    [Plugin]
    public class DialogManager : miberen.AbstractManager<DialogManager, miberen.DialogConnector, DialogManager.Delegate>
    {
        public interface Delegate
        {
            void OnDialogButtonPressed(string moduleId, int buttonNumber);
        }

        public enum RequestType : int
        {
            DIALOG_REQUEST_TYPE_DEFAULT = 0,
            DIALOG_REQUEST_TYPE_CUSTOM = 1,
            DIALOG_REQUEST_TYPE_FORCED = 2
        };

        /// <summary>
        /// Returns false when the manager is not initialized or no module matches the identifier;
        /// otherwise it returns the module's own answer.
        /// </summary>
        public bool RequestDialog(RequestType requestType, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                miberen.DialogConnector module = GetModule(moduleIdentifier);
                if (module != null)
                {
                    return module.RequestDialog(requestType);
                }
            }

            return false;
        }

        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogManager", "1.0.0", string.Empty));
        }

        //Callback of internal
        private void fireOnDialogButtonPressed(string args)
        {
            // Expects "<moduleId>#<button>": for example, "rate#1" gives module "rate" and button
            // 1. int.Parse throws when the second part is not an integer.
            string[] splitArgs = args.Split('#');
            string moduleId = splitArgs[0];
            int buttonNumber = int.Parse(splitArgs[1]);
            miberen.DialogConnector module = GetModule(moduleId);
            if (module != null)
            {
                module.OnDialogButtonClicked(buttonNumber);
            }

            foreach (Delegate delegate_ in GetDelegates(moduleId))
            {
                delegate_.OnDialogButtonPressed(moduleId, buttonNumber);
            }
        }

        protected override miberen.DialogConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new miberen.DialogBackendDummy(moduleIdentifier);
        }
    }
}
