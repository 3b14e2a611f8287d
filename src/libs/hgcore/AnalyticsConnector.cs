/*
 * Declares what every analytics module must offer: plain, valued, categorized and timed events,
 * and entering a named view. The module's identity is passed through to AbstractBackendConnector.
 */
namespace miberen {
    public abstract class AnalyticsConnector : AbstractBackendConnector {
        public AnalyticsConnector(string moduleIdentifier,
                                  string moduleType,
                                  string moduleClass): base(moduleIdentifier,
                                                            moduleType,
                                                            moduleClass) {
        }

        public abstract void LogEvent(string eventName);
        public abstract void LogEvent(string eventName, int eventValue);
        public abstract void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel);
        /// <summary>
        /// The valued overloads attach an integer to the event, alongside either its name or its
        /// category, action and label.
        /// </summary>
        public abstract void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, int eventValue);
        public abstract void LogTimedEvent(string eventName);
        public abstract void LogTimedEventWithParameters(string eventCategory, string eventAction, string eventLabel);
        public abstract void EndTimedEvent(string eventName);
        public abstract void EnterView(string viewName);
    }
}
