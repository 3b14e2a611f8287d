/*
 * Pause-menu restart button. It logs a LEVEL_RESTART analytics event, flags the level as
 * restarted, resumes time, then reloads the current scene, or shows the shop teaser when it is
 * due.
 */
using UnityEngine;

public class ButtonPauseRestart : ButtonBase {

	protected override void OnButtonUp(){
			SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_RESTART");
			Audio.Mute(!GameController.instance.soundEnabled,0);
			GameController.instance.restartedLevel = true;
			SoccerUtilities.ResumeTime();
		if (GameController.instance.shopScreenCounter >= GameController.showShopAfterLevelCount && GameController.instance.levelPlayedSinceLastShopScreen > 2){
			GameController.instance.shopScreenCounter = 0;
			// Passes the running scene's name, so the teaser leads back into the same level, and
			// the counter is reset first.
			GameController.instance.ShowShopTeaser(Application.loadedLevelName);
		}else{
			SoccerUtilities.ReloadLevel();
		}
	}
}
