/*
 * On release, clears GameController.mainMenuJumper, then opens an external web page.
 */
using UnityEngine;

public class ButtonMainMenuFacebook : ButtonBase
{
	
	protected override void OnButtonUp ()
	{
		GameController.instance.mainMenuJumper = string.Empty;
		Application.OpenURL ("https://www.facebook.com/ExampleGamePage");
	}
}
