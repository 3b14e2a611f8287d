/*
 * On release, opens the keyboard info popup, with no gamepad or input check.
 */
using UnityEngine;

public class ButtonOptionsKeyboard : ButtonBase
{
	protected override void OnButtonUp()
	{
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.KEYBOARDINFO, true);
	}
}
