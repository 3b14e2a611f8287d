/*
 * Pause-menu resume button: it clears the in-game menu state, restores the mute state from the
 * sound setting and hides the cursor.
 */
using UnityEngine;

public class ButtonPausePlay : ButtonBase {

	[SerializeField] GameObject panelIngame;
		
	protected override void OnButtonStart() {
		
	}
	
	protected override void OnButtonUp(){
		// PANEL SETZEN
		IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.NONE);
		// Mutes when sound is disabled and unmutes otherwise.
		Audio.Mute(!GameController.instance.soundEnabled,0);
		Cursor.Instance.Show = false;
	}
}
