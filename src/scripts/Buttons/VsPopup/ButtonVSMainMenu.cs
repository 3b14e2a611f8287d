/*
 * Versus-popup button that resumes time, restores the mute state, sets level selection as the jump
 * target, resets the 2D physics layers, then fades out before loading MainMenu.
 */
using UnityEngine;

public class ButtonVSMainMenu : ButtonBase {

	protected override void OnButtonUp(){
		SoccerUtilities.ResumeTime();
		Audio.Mute(!GameController.instance.soundEnabled,0);
		GameController.instance.mainMenuJumper = "LevelSelection";
		SoccerUtilities.ResetPhysic2DLayers();
		FadeOutAndCallMethod(GotoMainMenu);
	}
	
	void GotoMainMenu(){
		SoccerUtilities.LoadLevel("MainMenu", true);
	}

	/// <summary>
	/// Lets other code trigger the same path as a click by calling OnMouseUpAsButton directly.
	/// </summary>
	public void KlickThisButton() {
		OnMouseUpAsButton();
	}

}
