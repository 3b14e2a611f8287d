/*
 * Typed lookups in a string-to-string dictionary, each with a default value. Every typed getter
 * first reads the raw string. It returns the default when the key is missing or the conversion
 * throws. A null dictionary throws from TryGetValue, outside any catch. Floats parse in the
 * invariant culture, so "0.5" reads the same on every device locale.
 */
using System;
using System.Collections.Generic;

namespace galrerel {
    public class Utility {
        
        public static string GetStringProperty(string propertyName,
                                               Dictionary<string, string> data,
                                               string defaultValue) {
            // Starts as null, so the first check always passes. TryGetValue leaves rtn null when
            // the key is missing.
            string rtn = null;
            if(rtn == null) {
                data.TryGetValue(propertyName, out rtn);
            }
        
            // A key that is present but holds null also yields the default.
            if(rtn == null) {
                rtn = defaultValue;
            }

            return rtn;
        }

        public static int GetIntegerProperty(string propertyName,
                                             Dictionary<string, string> data,
                                             int defaultValue) {
            string d = GetStringProperty(propertyName, data, null);

            if(d == null)
                return defaultValue;

            int rtn = 0;
            try {
                // Example: "12" gives 12, while "12.5", "abc" or a value beyond the int range
                // throws and yields the default.
                rtn = System.Convert.ToInt32(d);
            } 
            catch (Exception) {
                rtn = defaultValue;
            }

            return rtn;
        }

        public static float GetFloatProperty(string propertyName,
                                             Dictionary<string, string> data,
                                             float defaultValue) {
            string d = GetStringProperty(propertyName, data, null);

            if(d == null)
                return defaultValue;

            float rtn = 0.0f;
            try {
                rtn = System.Convert.ToSingle(d, System.Globalization.CultureInfo.InvariantCulture);
            } 
            catch (Exception) {
                rtn = defaultValue;
            }

            return rtn;
        }

        public static bool GetBooleanProperty(string propertyName,
                                              Dictionary<string, string> data,
                                              bool defaultValue) {
            string d = GetStringProperty(propertyName, data, null);

            if(d == null)
                return defaultValue;

            bool rtn = false;
            try {
                // Accepts "true" or "false" in any letter case; "1" or "yes" throws and yields the
                // default.
                rtn = System.Convert.ToBoolean(d);
            } 
            catch (Exception) {
                rtn = defaultValue;
            }

            return rtn;
        }
    }
}
