/*
 * Registers the 'googleplay' social-gaming module type together with its plugin descriptor. Its
 * factory builds a Java connector bound to the class named in CreateBackend, passing on the
 * requested type and identifier.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	[Plugin] public class SocialGamingBackendGooglePlay
	{
		public SocialGamingBackendGooglePlay()
		{
		}
		
		public static void RegisterPlugin() 
		{
			SocialGamingManager.Instance.RegisterModuleType(new ModuleDescriptor("googleplay", new ModuleDescriptor.factoryFunc(CreateBackend)));
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("SocialGamingBackend-GooglePlay", "1.0.0", string.Empty));
		}
		
		public static SocialGamingConnector CreateBackend(string moduleType, string moduleIdentifier)
		{
			return new SocialGamingConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.SocialGamingBackendGooglePlay");
		}
	}
}
