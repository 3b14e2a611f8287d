/*
 * Opens and closes a more-games screen through a connector looked up by identifier, and relays the
 * play-button event back to listeners. Calls are ignored until the manager is initialized, or when
 * no module matches. The event arrives by name through SendMessage as fireOnPlayButtonClicked,
 * with the bare identifier as its argument.
 */
using UnityEngine;
using System;

using miberen;

namespace galrerel
{
    [Plugin] public class MoreGamesManager : AbstractManager<MoreGamesManager, MoreGamesConnector, MoreGamesManager.Delegate>
    {
        public interface Delegate
        {
            void OnPlayButtonClicked(string moduleIdentifier);
        }

        public MoreGamesManager()
        {
        }
		
		
		public void DisplayMoreGames(string moduleIdentifier = null)
		{
			if (IsInitialized) {
				MoreGamesConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					module.DisplayMoreGames();
					// Set only when a module was found and asked to display.
					moregamesIsActive = true;
				}
			}
		}
		
        public void Close(string moduleIdentifier = null)
        {
            if (IsInitialized) {
                MoreGamesConnector module = GetModule(moduleIdentifier);
                if (module != null) {
                    module.Close();
                }
			}
        }

        public static new void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("MoreGamesManager", "1.0.0", string.Empty));
        }


        private void fireOnPlayButtonClicked(string moduleIdentifier)
        {
            foreach (Delegate c in GetDelegates(moduleIdentifier)) {
                c.OnPlayButtonClicked(moduleIdentifier);
            }
        }
		
        protected override MoreGamesConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new MoreGamesBackendDummy(moduleIdentifier);
		}
		
		private bool moregamesIsActive;
    }
}
