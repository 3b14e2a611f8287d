/*
 * Lost-screen button that moves on to the next level, using the same shop-teaser and level-10
 * routing as the finish screen's play button. At start it removes itself when there is no next
 * level to go to, either because the current level is 10 or because the next level is still
 * locked. When it does, it repositions the two neighbouring buttons and relinks their navigation
 * so the layout closes the gap.
 */
using UnityEngine;


public class ButtonLostPlay : ButtonBase {
	
	/// <summary>
	/// Must hold at least two buttons that each carry a Positioning component; only indices 0 and 1
	/// are used, and only when this button removes itself.
	/// </summary>
	[SerializeField] ButtonBase[] otherButtonsPositionsScripts;
	[SerializeField] ButtonHolder buttonLocalHighscoreHolder;
	
	protected override void OnButtonStart() {
		// Only the unlock status of currentLevel + 1 is checked, so on level 9 this asks about
		// level 10 of the current chapter.
		if(GameController.instance.currentLevel == 10 || !GameController.instance.CheckLevelUnlockStatus(GameController.instance.currentChapter,GameController.instance.currentLevel + 1)) {
			DisableThisButton();
		}
	}
		
	/// <summary>
	/// Same routing as ButtonFinishPlay. When the shop counter is due and more than two levels have
	/// been played since the last teaser, the counter resets and the teaser comes before the next
	/// scene.
	/// </summary>
	protected override void OnButtonUp(){
		if ((GameController.instance.shopScreenCounter >= GameController.showShopAfterLevelCount) && (GameController.instance.levelPlayedSinceLastShopScreen > 2)) {
			GameController.instance.shopScreenCounter = 0;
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
				if (GameController.instance.levelPlayedSinceLastShopScreen > 2){
				FadeOutAndCallMethod(GotoMainMenuWithShopScreen);	
				}else{
				SoccerUtilities.LoadLevel("MainMenu", true);	
				}			
			}
		}
	}

	private void GotoMainMenuWithShopScreen(){
		GameController.instance.ShowShopTeaser("MainMenu");
	}
	
	private void DisableThisButton() {
		// The two remaining buttons get new position factors, 0.75/0.14 and 0.9/0.14, so they fill
		// the layout without this one.
		otherButtonsPositionsScripts[0].GetComponent<Positioning>().SetPositionFactors(0.75f, 0.14f);
		otherButtonsPositionsScripts[1].GetComponent<Positioning>().SetPositionFactors(0.9f, 0.14f);
		// Links are set in both directions: right from the second button reaches the highscore
		// holder, and left from the holder comes back, skipping the removed button.
		otherButtonsPositionsScripts[1].onRight = buttonLocalHighscoreHolder.gameObject;
		buttonLocalHighscoreHolder.onLeft = otherButtonsPositionsScripts[1].gameObject;
		// Destroys the whole GameObject. Unity finishes the destruction after the current frame,
		// so the relinked neighbours are already in place.
		Destroy(gameObject);
	}
}
