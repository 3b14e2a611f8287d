/*
 * On release, sets MenuController's static back-button flag to true.
 */
using UnityEngine;

public class ButtonBack : ButtonBase {
	
	protected override void OnButtonUp ()
	{
		MenuController.MenuBackButtonPressed = true;
	}
}
