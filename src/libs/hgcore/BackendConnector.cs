/*
 * Base for every backend connector. It holds the module identifier, type and class name, all set
 * once in the constructor. convertDictionary copies a C# string map into a java.util.HashMap so it
 * can be passed to JNI calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace miberen {

    public abstract class AbstractBackendConnector {
        
        public AbstractBackendConnector(string moduleIdentifier, string moduleType, string moduleClass) {
            ModuleIdentifier = moduleIdentifier;
            ModuleType = moduleType;
            ModuleClass = moduleClass;
        }

        public abstract bool Init();
        public abstract void Dispose();

        public string ModuleIdentifier {
            get;
            private set;
        }

        public string ModuleType {
            get;
            private set;
        }

        public string ModuleClass {
            get;
            private set;
        }

        /// <summary>
        /// Looks up the put method once and reuses it for every entry. An empty dictionary yields
        /// an empty HashMap. The returned object is not disposed here; the caller holds it.
        /// </summary>
        protected AndroidJavaObject convertDictionary(Dictionary<string, string> data)
        {
            AndroidJavaObject dict = new AndroidJavaObject("java.util.HashMap");
            
            IntPtr put = AndroidJNIHelper.GetMethodID(dict.GetRawClass(), "put",
                                                      "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
            // Reused on every pass, because CreateJNIArgArray reads the values at the time of each
            // call.
            object[] args = new object[2];
            foreach(KeyValuePair<string, string> pair in data) {
                // The using blocks release the local key and value wrappers right after put; the
                // HashMap keeps its own references on the Java side.
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", pair.Key)) {
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", pair.Value)) {
                        args[0] = k;
                        args[1] = v;
                        AndroidJNI.CallObjectMethod(dict.GetRawObject(), put, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }
            
            return dict;
        }
    }
}
