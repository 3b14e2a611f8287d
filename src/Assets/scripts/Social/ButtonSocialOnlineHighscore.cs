/*
 * Social-online button whose open action shows highscores through HighscoreController.
 */
using UnityEngine;

public class ButtonSocialOnlineHighscore : ButtonSocialOnline{

	protected override void OpenWindowAction ()
	{
		HighscoreController.ShowHighscore();
	}
	
}
