/*
 * Info dialog backend that forwards every request to a wrapped connector and ignores button
 * clicks. Before that connector initializes, it stores a default in this module's backend data for
 * each missing "info.*" key, using localized texts shared across instances. When no message is
 * configured, it builds one from localized lines, an optional HTML policy link, the application
 * version, optional custom text and the disclaimer texts of all plugins registered so far.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace miberen
{
    public class InfoDialog : miberen.DialogConnector
    {
        private const string BACKEND_KEY_TITLE = "info.title";
        private const string BACKEND_KEY_MESSAGE = "info.message";
        private const string BACKEND_KEY_BACK_BUTTON = "info.back.button";
        private const string BACKEND_KEY_POLICY_BUTTON = "info.policy.button";
        private const string BACKEND_KEY_POLICY_URL = "info.policy.url";
        private const string BACKEND_KEY_CUSOM_TEXT = "info.custom.text";
        private const string BACKEND_KEY_USE_WEBVIEW = "info.use.webview";
        private const string BACKEND_KEY_USE_PAGE = "info.use.page";

        private string currentMessage;
        private DialogConnector connector;

        public InfoDialog(string moduleIdentifier, string moduleType, DialogConnector connector) : base(moduleIdentifier, moduleType, string.Empty)
        {
            this.connector = connector;
        }

        public override bool Init()
        {
            // Fills the backend data first, because the wrapped Java connector reads it during its
            // own Init. The connector's result is not returned.
            updateBackendData();

            connector.Init();

            return true;
        }

        public override void Dispose()
        {
            connector.Dispose();
        }

        public override bool RequestDialog(galrerel.DialogManager.RequestType requestType)
        {
            return connector.RequestDialog(requestType);
        }

        public override void OnDialogButtonClicked(int buttonNumber)
        {
        }

        private static string defaultTitle = null;
        private static string defaultBackButton;			
        private static string defaultPolicyButton;			
        private static string defaultPolicyUrl;			

        private void generateDefaultValues()
        {
            // These statics are shared by all instances; an empty localized title makes the
            // lookups repeat on the next call.
            if (string.IsNullOrEmpty(defaultTitle))
            {
                defaultTitle = galrerel.Language.Get("T_INFO_HEADER");
                defaultPolicyButton = galrerel.Language.Get("T_INFO_PRIVACY_POLICY");
                defaultBackButton = galrerel.Language.Get("T_INFO_OK");
                defaultPolicyUrl = "http://play.gamestudio.example/privacy";
            }
        }

        private void updateBackendData()
        {
            generateDefaultValues();

            Dictionary<string, string> backendData = galrerel.DialogManager.Instance.GetBackendData(ModuleIdentifier);

            // A key gets a default only when it is absent, so configured values always win.
            if (!backendData.ContainsKey(BACKEND_KEY_TITLE))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_TITLE, defaultTitle);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_POLICY_BUTTON))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_POLICY_BUTTON, defaultPolicyButton);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_POLICY_URL))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_POLICY_URL, defaultPolicyUrl);
            }

            // An existing message is kept word for word. A built message reflects only the plugins
            // registered at the time of this call.
            if (!backendData.ContainsKey(BACKEND_KEY_MESSAGE))
            {
                string message = galrerel.Language.Get("T_INFO_COPYRIGHT") + "\n";
                message += galrerel.Language.Get("T_INFO_VENDOR") + "\n";
                message += galrerel.Language.Get("T_APPNAME") + "\n";
                message += galrerel.Language.Get("T_INFO_SUPPORT_EMAIL") + "\n";
                // When "info.use.page" is true, an HTML anchor line pointing at the configured or
                // default policy URL is added.
                if (galrerel.Utility.GetBooleanProperty(BACKEND_KEY_USE_PAGE, backendData, false)) 
                {
                 	message += "<a href=\"" + galrerel.Utility.GetStringProperty(BACKEND_KEY_POLICY_URL, backendData, defaultPolicyUrl) + "\">" + galrerel.Utility.GetStringProperty(BACKEND_KEY_POLICY_BUTTON, backendData, defaultPolicyUrl) + "</a>\n";
                }
                // The version line is the localized "v." text followed directly by the application
                // version.
                message += galrerel.Language.Get("v.");
                message += galrerel.Platform.Instance.GetApplictionVersion();
                message += "\n\n";
                
                string customText;
                // Custom text, when present, comes after the version block and is followed by a
                // blank line.
                if (backendData.TryGetValue(BACKEND_KEY_CUSOM_TEXT, out customText))
                {
                    message += customText + "\n\n";
                }

                List<string> disclaimerMacros = new List<string>();
                foreach (galrerel.PluginDescriptor plugin in galrerel.PluginRegistry.GetRegisteredPlugins())
                {
                    string disclaimerMacro = plugin.DisclaimerMacro;
                    // Keeps the first occurrence of each non-empty macro, in registry order.
                    if (!string.IsNullOrEmpty(disclaimerMacro) && !disclaimerMacros.Contains(disclaimerMacro))
                    {
                        disclaimerMacros.Add(disclaimerMacro);
                    }
                }

                bool isFirst = true;
                foreach (string disclaimerMacro in disclaimerMacros)
                {
                    // Disclaimers are separated by one blank line, with none after the last:
                    // macros X and Y give text(X), a blank line, then text(Y).
                    if (!isFirst) 
                    {
                        message += "\n\n";
                    }
                    message += galrerel.Language.Get(disclaimerMacro);
                    isFirst = false;
                }

                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_MESSAGE, message);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_BACK_BUTTON))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_BACK_BUTTON, defaultBackButton);
            }

            // The web view flag defaults to the string "false".
            if (!backendData.ContainsKey(BACKEND_KEY_USE_WEBVIEW))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_USE_WEBVIEW, "false");
            }
        }
    }
}
