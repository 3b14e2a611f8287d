/*
 * Analytics connector that accepts every call and does nothing with it. Init reports success, so
 * callers treat it as ready, and all logging, timed-event and view calls have empty bodies, so
 * events are dropped silently. It passes module type "dummy" and an empty class name to the base,
 * because no native class backs it.
 */
using UnityEngine;

namespace miberen {
    public class AnalyticsBackendDummy : AnalyticsConnector {
        public AnalyticsBackendDummy(string moduleIdentifier) :
        base(moduleIdentifier, "dummy", string.Empty)  {
        }

        /// <summary>
        /// Succeeds without any setup, so initialization never fails for this connector.
        /// </summary>
        public override bool Init() {
            return true;
        }
        
        public override void Dispose(){
            
        }
        
        public override void LogEvent(string eventName){
            
        }
        
        public override void LogEvent(string eventName, int eventValue){
            
        }
        
        public override void LogEventWithParameters(string eventCategory,
                                                    string eventAction,
                                                    string eventLabel){
        }
        
        public override void LogEventWithParameters(string eventCategory, 
                                                    string eventAction, 
                                                    string eventLabel, 
                                                    int eventValue){
        }
        
        public override void LogTimedEvent(string eventName){
        }

        public override void LogTimedEventWithParameters(string eventCategory,
                                                         string eventAction,
                                                         string eventLabel){
        }
        
        /// <summary>
        /// Ends nothing, since LogTimedEvent never started anything.
        /// </summary>
        public override void EndTimedEvent(string eventName){
        }
        
        public override void EnterView(string viewName){
        }
    }
}
