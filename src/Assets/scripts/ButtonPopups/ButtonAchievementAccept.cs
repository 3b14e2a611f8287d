/*
 * On release, sends whichever menu controller exists back: the main menu to MAIN, the in-game menu
 * to its last menu.
 */
using UnityEngine;

public class ButtonAchievementAccept : ButtonBase {

	protected override void OnButtonUp ()
	{
		if(MenuController.instance != null)
		{
			MenuController.SetMenuState(MenuController.MenuState.MAIN, false);
		}
		
		if(IngameMenuController.instance != null)
		{
			IngameMenuController.SetMenuState(IngameMenuController.instance.GetLastMenu());
		}
	}
}
