/*
 * Registers "admob" as an ad module type whose modules are Java-backed connectors bound to a fixed
 * Android class. It also lists this backend, with its name and version, in the plugin registry.
 */
namespace miberen
{
	[Plugin]
	public class AdBackendAdmob
	{
		public static void RegisterPlugin()
		{
			galrerel.AdManager.Instance.RegisterModuleType(new ModuleDescriptor("admob", CreateBackend));
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("AdBackend-AdMob", "1.0.0", string.Empty));
		}

		public static miberen.AdConnector CreateBackend(string moduleType, string moduleIdentifier)
		{
			return new miberen.AdConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.AdBackendAdmob");
		}
	}
}
