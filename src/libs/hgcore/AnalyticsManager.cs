/*
 * Analytics manager that forwards events and view changes to one connector module. Each method
 * does nothing until IsInitialized is true, or when GetModule finds no connector for the given id.
 * A null id is passed on to GetModule unchanged. The parameter methods make one connector call per
 * dictionary entry, so an empty dictionary sends nothing at all.
 */
using System.Collections.Generic;

using miberen;

namespace galrerel {
    [Plugin]
    public class AnalyticsManager : AbstractManager<AnalyticsManager,
                                                    AnalyticsConnector,
                                                    object> {
        public static void RegisterPlugin() {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("AnalyticsManager",
                                                               "1.0.0",
                                                               string.Empty));
        }

        /// <summary>
        /// Drops the event silently when the manager is not initialized or no module matches.
        /// </summary>
        public void LogEvent(string eventName, string moduleIdentifier = null) {
            if (IsInitialized) {
                AnalyticsConnector con = GetModule(moduleIdentifier);

                if (con != null) {
                    con.LogEvent(eventName);
                }
            }
        }

        // each parameter is logged as the event's action (key) and label (value)
        public void LogEventWithParameters(string eventName,
                                           Dictionary<string, string> parameters,
                                           string moduleIdentifier = null) {
            if (IsInitialized) {
                AnalyticsConnector con = GetModule(moduleIdentifier);

                if (con != null) {
                    // Three entries produce three calls, each with the same event name. A null
                    // dictionary throws here, but only once a connector has been found.
                    foreach (KeyValuePair<string, string> parameter in parameters) {
                        con.LogEventWithParameters(eventName, parameter.Key, parameter.Value);
                    }
                }
            }
        }

        public void LogTimedEventWithParameters(string eventName,
                                                Dictionary<string, string> parameters,
                                                string moduleIdentifier = null) {
            if (IsInitialized) {
                AnalyticsConnector con = GetModule(moduleIdentifier);

                if (con != null) {
                    // One timed call per entry, like the plain variant; an empty dictionary starts
                    // no timed event.
                    foreach (KeyValuePair<string, string> parameter in parameters) {
                        con.LogTimedEventWithParameters(eventName, parameter.Key, parameter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same guards as the other methods, so ending an event on an uninitialized
        /// manager is ignored.
        /// </summary>
        public void EndTimedEvent(string eventName, string moduleIdentifier = null) {
            if (IsInitialized) {
                AnalyticsConnector con = GetModule(moduleIdentifier);

                if (con != null) {
                    con.EndTimedEvent(eventName);
                }
            }
        }

        public void EnterView(string viewName, string moduleIdentifier = null) {
            if (IsInitialized) {
                AnalyticsConnector con = GetModule(moduleIdentifier);

                if (con != null) {
                    con.EnterView(viewName);
                }
            }
        }

        /// <summary>
        /// The base class uses this override to obtain a do-nothing connector for a module id.
        /// </summary>
        protected override AnalyticsConnector CreateDummyConnector(string moduleIdentifier) {
            return new AnalyticsBackendDummy(moduleIdentifier);
        }
    }
}
