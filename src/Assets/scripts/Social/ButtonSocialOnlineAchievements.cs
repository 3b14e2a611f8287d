/*
 * Social-online button whose open action shows achievements through AchievementsController.
 */
using UnityEngine;

public class ButtonSocialOnlineAchievements : ButtonSocialOnline {
	
	protected override void OpenWindowAction ()
	{
		AchievementsController.ShowAchievements();
	}
	
}
