/*
 * Pause-menu button that leaves the level for the main menu. It resumes time, restores the mute
 * state from the sound setting, chooses which menu screen to jump to and resets the 2D physics
 * layers. It then fades out and loads MainMenu, or shows the shop teaser instead when it is due.
 */
using UnityEngine;


public class ButtonPauseMainMenu : ButtonBase {

	
	protected override void OnButtonUp(){
			SoccerUtilities.ResumeTime();
			Audio.Mute(!GameController.instance.soundEnabled,0);
			// If the level unlocked a new chapter, the jump target becomes chapter selection
			// instead of level selection.
			if (!LevelController.instance.newChapterUnlocked){
				GameController.instance.mainMenuJumper = "LevelSelection";
			}else{
				GameController.instance.mainMenuJumper = "ChapterSelection";	
			}
			SoccerUtilities.ResetPhysic2DLayers();

		// The counter is reset only on the teaser path, before the fade starts.
		if (GameController.instance.shopScreenCounter >= GameController.showShopAfterLevelCount && GameController.instance.levelPlayedSinceLastShopScreen > 2){
			GameController.instance.shopScreenCounter = 0;
			FadeOutAndCallMethod(GotoMainMenuWithShopScreen);	
		}else{
			FadeOutAndCallMethod(GotoMainMenu);		
		}
	}
	
	void GotoMainMenu(){
		SoccerUtilities.LoadLevel("MainMenu", true);
	}

	void GotoMainMenuWithShopScreen(){
		GameController.instance.ShowShopTeaser("MainMenu");
	}
}
