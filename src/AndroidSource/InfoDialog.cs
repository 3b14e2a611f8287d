/*
 * Registers the "info" dialog module type. Its factory wraps a Java dialog connector in an
 * InfoDialog, which fills in its texts before the Java side initializes.
 */
using UnityEngine;

namespace miberen
{
    [Plugin]
    public class DialogBackendInfo
    {
        public static void RegisterPlugin()
        {
            galrerel.DialogManager.Instance.RegisterModuleType(new ModuleDescriptor("info", CreateBackend));

            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("DialogBackend-Info", "1.0.0", string.Empty));
        }

        public static miberen.DialogConnector CreateBackend(string moduleType, string moduleIdentifier)
        {
            return new miberen.InfoDialog(moduleIdentifier, moduleType, new miberen.DialogConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.DialogBackendInfoDialog"));
        }
    }
}
