/*
 * No-op more-games connector. Its DisplayMoreGames raises the play-button event through the
 * manager at once, as if the player had pressed play.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	public class MoreGamesBackendDummy : MoreGamesConnector
	{
		public MoreGamesBackendDummy(string moduleIdentifier)
			: base(moduleIdentifier, "dummy", string.Empty)
		{
		}

		public override bool Init()
		{
			return true;
		}

		public override void Dispose()
		{	
		}

		public override void Close() {				
		}

        public override void DisplayMoreGames()
		{
            MoreGamesManager.Instance.SendMessage(CALLBACK_ON_PLAY_BUTTON_CLICKED, ModuleIdentifier);
		}
	}
}
