/*
 * On release, opens the gamepad info popup, but only while InputController allows gamepad use.
 */
using UnityEngine;

public class ButtonOptionsGamepad : ButtonBase
{
	protected override void OnButtonUp()
	{
		if (InputController.useGamepadAllowed)
		{
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.GAMEPADINFO, true);
		}
	}
}
