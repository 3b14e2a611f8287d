/*
 * On release, opens the gamepad sensitivity popup, but only while InputController allows gamepad
 * use.
 */
using UnityEngine;

public class ButtonOptionsGamepadSensitivity : ButtonBase
{
	protected override void OnButtonUp()
	{
		if (InputController.useGamepadAllowed)
		{
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.GamepadSensitivity, true);
		}
	}
}
