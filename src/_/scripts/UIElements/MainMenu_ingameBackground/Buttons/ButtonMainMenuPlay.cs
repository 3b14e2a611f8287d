/*
 * On release, sets MenuForwardButtonPressed only if GetAskedForAnalytics returns true.
 */
using UnityEngine;

public class ButtonMainMenuPlay : ButtonBase
{

		protected override void OnButtonUp ()
		{
				if (GameController.instance.GetAskedForAnalytics ())
						MenuController.MenuForwardButtonPressed = true;
		}
		
}
