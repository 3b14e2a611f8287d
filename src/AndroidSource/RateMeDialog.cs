/*
 * The "rateme" factory wraps a Java dialog connector in RateMeDialog, which decides whether a
 * request may reach that connector. Default requests pass only while the user has not rated and
 * the postponement time has passed. Custom requests pass until the user rates, and forced requests
 * always pass. "Rate" stops default and custom requests for good, while "later" postpones default
 * requests by the next entry of an escalating timeout list. The rated flag, the timeout position
 * and the next time are kept in PlayerPrefs under keys prefixed by the module identifier, so they
 * survive restarts.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace miberen
{
    [Plugin]
    public class DialogBackendRateMe
    {
        public static void RegisterPlugin()
        {
            galrerel.DialogManager.Instance.RegisterModuleType(new ModuleDescriptor("rateme", CreateBackend));
            
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("DialogBackend-RateMe", "1.0.0", string.Empty));
        }

        public static miberen.DialogConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            // The Java connector is bound to its own backend class and receives requests only
            // after checkShowDialog allows them.
            return new miberen.RateMeDialog(moduleIdentifier, moduleType, new miberen.DialogConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.DialogBackendRateme"));
        }
    }

    public class RateMeDialog: miberen.DialogConnector
    {
        private const string BACKEND_KEY_TITLE = "rateme.title";
        private const string BACKEND_KEY_MESSAGE = "rateme.message";
        private const string BACKEND_KEY_RATE_NOW_BUTTON = "rateme.rate.button";
        private const string BACKEND_KEY_RATE_LATER_BUTTON = "rateme.later.button";
        private const string BACKEND_KEY_APPLICATION_ID = "rateme.application.identifier";
        private const string BACKEND_KEY_RATE_URL = "rateme.url";
        private const string BACKEND_KEY_RATE_TIMEOUT = "rateme.timeout.";

        /// <summary>
        /// Position in timeouts of the last postponement; -1 means no postponement has been
        /// scheduled yet.
        /// </summary>
        private int timeoutIndex;
        /// <summary>
        /// Seconds since the Unix epoch (UTC) after which default requests may show the dialog.
        /// </summary>
        private double nextNotificationTime;
        private bool hasRated;
        private DialogConnector connector;

        private List<int> timeouts;

        public RateMeDialog(string moduleIdentifier, string moduleType, DialogConnector connector) : base(moduleIdentifier, moduleType, string.Empty)
        {
            timeoutIndex = -1;
            nextNotificationTime = 0;
            hasRated = false;

            this.connector = connector;

            timeouts = new List<int>();
        }

        /// <summary>
        /// Shared by all instances and filled once by generateDefaultValues.
        /// </summary>
        private static string defaultTitle = null;
        private static string defaultMessage = null;
        private static string defaultRateNowButton = null;
        private static string defaultRateLaterButton = null;
        private static List<int> defaultTimeouts = new List<int>();

        ~RateMeDialog()
        {
        }

        public override bool Init()
        {
            // Defaults are written into the backend data before the wrapped connector initializes,
            // because the Java connector reads that data in its Init. The connector's own result
            // is ignored.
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
            if (checkShowDialog(requestType))
            {
                return connector.RequestDialog(requestType);
            }

            return false;
        }

        public override void OnDialogButtonClicked(int buttonNumber)
        {
            // Buttons 0 and 1 each save their state at once; any other button number changes
            // nothing.
            if (buttonNumber == 0)
            { //Rate
                hasRated = true;
                saveValues();
            }
            else if (buttonNumber == 1)
            { //Later
                updateNextNotificationTime();
                saveValues();
            }
        }


        private void generateDefaultValues()
        {
            // An empty timeout list marks the defaults as not yet generated, so the localized
            // lookups run only once per process.
            if (defaultTimeouts.Count == 0)
            {
                defaultTitle = galrerel.Language.Get("T_RATING_HEADER");
                defaultMessage = galrerel.Language.Get("T_RATING_TEXT");
                defaultRateNowButton = galrerel.Language.Get("T_RATING_YES");
                defaultRateLaterButton = galrerel.Language.Get("T_RATING_LATER");
                defaultTimeouts.Add(900); //15 Minutes
                defaultTimeouts.Add(86400); //1 Day
                defaultTimeouts.Add(259200); //3 Days
                defaultTimeouts.Add(604800); //7 Days
            }
        }

        private void updateBackendData()
        {
            generateDefaultValues();
            
            Dictionary<string, string> backendData = galrerel.DialogManager.Instance.GetBackendData(ModuleIdentifier);

            // Only missing keys get defaults; values already in the backend data are kept.
            if (!backendData.ContainsKey(BACKEND_KEY_TITLE))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_TITLE, defaultTitle);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_MESSAGE))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_MESSAGE, defaultMessage);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_RATE_NOW_BUTTON))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_RATE_NOW_BUTTON, defaultRateNowButton);
            }

            if (!backendData.ContainsKey(BACKEND_KEY_RATE_LATER_BUTTON))
            {
                galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_RATE_LATER_BUTTON, defaultRateLaterButton);
            }

            string timeoutKey = BACKEND_KEY_RATE_TIMEOUT + 0;

            // Without "rateme.timeout.0", all defaults are stored back and used. With it, the
            // stored list is read instead and no defaults are mixed in.
            if (!backendData.ContainsKey(timeoutKey))
            {
                for (int i = 0; i < defaultTimeouts.Count; i++)
                {
                    timeoutKey = BACKEND_KEY_RATE_TIMEOUT + i;
                    galrerel.DialogManager.Instance.SetBackendData(ModuleIdentifier, timeoutKey, defaultTimeouts[i].ToString());
                    timeouts.Add(defaultTimeouts[i]);
                }  
            }
            else
            {
                int timeout = galrerel.Utility.GetIntegerProperty(timeoutKey, backendData, 0);
                int i = 0;
                // Reading stops at the first entry read as 0, such as a missing one. For example,
                // timeout.0=60, timeout.1=3600 and no timeout.2 give [60, 3600].
                while (timeout != 0)
                {
                    timeouts.Add(timeout);
                    i++;
                    timeoutKey = BACKEND_KEY_RATE_TIMEOUT + i;
                    timeout = galrerel.Utility.GetIntegerProperty(timeoutKey, backendData, 0);
                }
            }
        
            // Must run after the timeouts are filled, because loadValues may schedule the first
            // postponement from them.
            loadValues();
        }

        private void loadValues()
        {
            timeoutIndex = PlayerPrefs.GetInt(ModuleIdentifier + ".miberen.ratemedialog.timeoutIndex", -1);
                     
            // Stored as text by bool.ToString, which bool.Parse reads back.
            hasRated = bool.Parse(PlayerPrefs.GetString(ModuleIdentifier + ".miberen.ratemedialog.hasRated", false.ToString()));
            nextNotificationTime = double.Parse(PlayerPrefs.GetString(ModuleIdentifier + ".miberen.ratemedialog.nextNotificationTime", "0"));

            // On the first run the index goes to 0, so with the defaults the dialog is held back
            // for 900 seconds, and this starting state is saved.
            if (timeoutIndex == -1)
            { //No prefs found
                updateNextNotificationTime();
                saveValues();
            }
        }

        private void saveValues()
        {
            PlayerPrefs.SetInt(ModuleIdentifier + ".miberen.ratemedialog.timeoutIndex", timeoutIndex);

            PlayerPrefs.SetString(ModuleIdentifier + ".miberen.ratemedialog.hasRated", hasRated.ToString());
            PlayerPrefs.SetString(ModuleIdentifier + ".miberen.ratemedialog.nextNotificationTime", nextNotificationTime.ToString());
        }

        private void updateNextNotificationTime()
        {
            // Each call moves one entry forward and then stays on the last one. With the defaults,
            // successive calls give 900, 86400, 259200, 604800, 604800 and so on, in seconds.
            timeoutIndex++;
            if (timeoutIndex >= timeouts.Count)
            { // If we finished our timeouts 
                timeoutIndex = timeouts.Count - 1;
            }

            int timeout = timeouts[timeoutIndex];
            // Seconds since the Unix epoch in UTC, plus the chosen timeout.
            nextNotificationTime = (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds + timeout;
        }

        private bool checkShowDialog(galrerel.DialogManager.RequestType requestType)
        {
            switch (requestType)
            {
                case galrerel.DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT:
                    {
                        if (!hasRated)
                        { 
                            double currentSeconds = (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
                            // A current time equal to the stored time does not yet count as
                            // passed.
                            if (currentSeconds > nextNotificationTime)
                            { 
                                return true;
                            }
                        }
                        return false;
                    }
                case galrerel.DialogManager.RequestType.DIALOG_REQUEST_TYPE_CUSTOM:
                    {
                        if (!hasRated)
                        { 
                            return true;
                        }
                        return false;
                    }
                case galrerel.DialogManager.RequestType.DIALOG_REQUEST_TYPE_FORCED:
                    {
                        return true;
                    }
                // Any other request type is refused.
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
