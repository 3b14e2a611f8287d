/*
 * Declares the base for more-games connectors and registers the 'moregames' module type. That
 * type's factory builds a Java connector bound to the class named in CreateBackend. The
 * play-button callback name matches MoreGamesManager's private fire method, which connectors
 * invoke through SendMessage.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	public abstract class MoreGamesConnector : AbstractBackendConnector
	{
		protected static string CALLBACK_ON_PLAY_BUTTON_CLICKED = "fireOnPlayButtonClicked";
		
		public MoreGamesConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}
		
		public abstract void DisplayMoreGames();

		public abstract void Close();
	}

	[Plugin] public class MoreGamesBackendMoreGames 
	{
		public MoreGamesBackendMoreGames()
		{
		}
		
		public static void RegisterPlugin()
		{
			MoreGamesManager.Instance.RegisterModuleType(new ModuleDescriptor("moregames", new ModuleDescriptor.factoryFunc(CreateBackend)));
			galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("MoreGamesBackend-MoreGames", "1.0.0", string.Empty));
		}
		
		public static MoreGamesConnector CreateBackend(string moduleType, string moduleIdentifier)
		{
			return new MoreGamesConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.MoreGames");
		}
	}
}
