/*
 * Forwards each analytics call to one static Java class through JNI and tags every call with
 * ModuleIdentifier, so a single Java manager serves every module. Init must run before any other
 * method. The first Init in the process creates the shared AndroidJavaClass and configures it with
 * the AnalyticsManager object's name. Each Init then registers its own module with the Java side,
 * passing this module's backend data as a HashMap. Every other method dereferences the shared
 * class, so calling one before any Init throws NullReferenceException.
 */
using UnityEngine;

namespace miberen {
    internal class AnalyticsConnectorJava : AnalyticsConnector {
        public AnalyticsConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) :
        base(moduleIdentifier, moduleType, moduleClass)  {
        }

        /// <summary>
        /// Shared by all instances. The first Init creates it, and nothing here resets it.
        /// </summary>
        private static AndroidJavaClass sManagerClass = null;

        public override bool Init() {
            if (sManagerClass == null) {
                sManagerClass = new AndroidJavaClass("com.hg.android.cocos2dx.galrerel.AnalyticsManager");

                // Runs once per process while the field is null, not once per module.
                sManagerClass.CallStatic("configure", galrerel.AnalyticsManager.Instance.name);
            }

            // The Java init result becomes this method's result. Backend data is looked up by this
            // module's identifier and copied into a java.util.HashMap.
            return sManagerClass.CallStatic<bool>("init",
                                              ModuleIdentifier,
                                              ModuleClass,
                                              convertDictionary(galrerel.AnalyticsManager.Instance.GetBackendData(ModuleIdentifier)));
        }
        
        /// <summary>
        /// Releases only this module on the Java side; the shared class stays alive for the other
        /// modules.
        /// </summary>
        public override void Dispose(){
            sManagerClass.CallStatic("dispose",
                                     ModuleIdentifier);
        }
        
        public override void LogEvent(string eventName){
            sManagerClass.CallStatic("logEvent",
                                     ModuleIdentifier,
                                     eventName);
        }
        
        public override void LogEvent(string eventName, int eventValue){
            // The overload that carries a value maps to a separately named Java method, not to an
            // overload of "logEvent".
            sManagerClass.CallStatic("logEventWithValue",
                                     ModuleIdentifier,
                                     eventName, 
                                     eventValue);
        }

        public override void LogEventWithParameters(string eventCategory,
                                                    string eventAction,
                                                    string eventLabel){
            sManagerClass.CallStatic("logEventWithParameters",
                                     ModuleIdentifier,
                                     eventCategory,
                                     eventAction,
                                     eventLabel);
        }
        
        public override void LogEventWithParameters(string eventCategory, 
                                                    string eventAction, 
                                                    string eventLabel, 
                                                    int eventValue){
            
            // Sends the category, action, label and value in that order after the module
            // identifier.
            sManagerClass.CallStatic("logEventWithParametersAndValue",
                                     ModuleIdentifier,
                                     eventCategory,
                                     eventAction,
                                     eventLabel,
                                     eventValue);
        }
        
        public override void LogTimedEvent(string eventName){
            // Starts a timed event on the Java side; EndTimedEvent later sends the same kind of
            // call with an event name.
            sManagerClass.CallStatic("logTimedEvent",
                                     ModuleIdentifier,
                                     eventName);
        }

        public override void LogTimedEventWithParameters(string eventCategory,
                                                         string eventAction,
                                                         string eventLabel){
            sManagerClass.CallStatic("logTimedEventWithParameters",
                                     ModuleIdentifier,
                                     eventCategory,
                                     eventAction,
                                     eventLabel);
        }
        
        public override void EndTimedEvent(string eventName){
            // Passes only the event name, so the Java side must match it to a name that
            // LogTimedEvent sent earlier.
            sManagerClass.CallStatic("endTimedEvent",
                                     ModuleIdentifier,
                                     eventName);
        }
        
        public override void EnterView(string viewName){
            
            // Reports a view change for this module only.
            sManagerClass.CallStatic("enterView",
                                     ModuleIdentifier,
                                     viewName);
        }
    }
}
