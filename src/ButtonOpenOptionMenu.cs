/*
 * On release, asks the current menu controller to show the OPTIONSTOUCH popup.
 */
using UnityEngine;

public class ButtonOpenOptionMenu : ButtonBase {

	protected override void OnButtonUp ()
	{
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.OPTIONSTOUCH);
	}
}
