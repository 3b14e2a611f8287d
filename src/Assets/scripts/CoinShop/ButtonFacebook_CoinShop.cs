/*
 * Opens a fixed web page in the system browser when the button is released.
 */
using UnityEngine;

public class Button_Facebook_CoinShop : ButtonBase 
{
	protected override void OnButtonUp()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGamePage");
	}
}
