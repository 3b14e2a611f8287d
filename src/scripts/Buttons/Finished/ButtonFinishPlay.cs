/*
 * Moves on from a finished level to the next level of the same chapter, or leaves for the main
 * menu after level 10, passing through the shop teaser when it is due. The teaser is due when the
 * shop counter has reached showShopAfterLevelCount and more than two levels have been played since
 * the last teaser; the counter is then reset to zero.
 */
using UnityEngine;

public class ButtonFinishPlay : ButtonBase {

	protected override void OnButtonUp(){
		if ((GameController.instance.shopScreenCounter >= GameController.showShopAfterLevelCount) && (GameController.instance.levelPlayedSinceLastShopScreen > 2)) {
			GameController.instance.shopScreenCounter = 0;
			// Level 10 is treated as the last level of a chapter. Below it, the level index is
			// incremented before the scene name is built, so chapter 2 level 3 leads to
			// Chapter_2_Level_4.
			if (GameController.instance.currentLevel < 10) {
				GameController.instance.currentLevel = GameController.instance.currentLevel + 1;
				GameController.instance.ShowShopTeaser("Chapter_"+GameController.instance.currentChapter+"_Level_"+GameController.instance.currentLevel);
			}else {
				GameController.instance.mainMenuJumper = "ChapterSelection";
				FadeOutAndCallMethod(GotoMainMenuWithShopScreen);			
			}
		}else{
			if (GameController.instance.currentLevel < 10) {
				GameController.instance.currentLevel = GameController.instance.currentLevel + 1;
				SoccerUtilities.LoadLevel("Chapter_"+GameController.instance.currentChapter+"_Level_"+GameController.instance.currentLevel, true);
			}else {
				GameController.instance.mainMenuJumper = "ChapterSelection";
				// After level 10, even when the shop counter is not due, the teaser is still shown
				// if more than two levels have been played since the last one, and the counter is
				// not reset on this path.
				if (GameController.instance.levelPlayedSinceLastShopScreen > 2){
				FadeOutAndCallMethod(GotoMainMenuWithShopScreen);	
				}else{
				SoccerUtilities.LoadLevel("MainMenu", true);	
				}			
			}
		}
	}

	/// <summary>
	/// Runs after the fade-out and passes MainMenu as the scene name, in the same way the level
	/// path passes the next level's scene name.
	/// </summary>
	void GotoMainMenuWithShopScreen(){
		GameController.instance.ShowShopTeaser("MainMenu");
	}

}
