/*
 * Close button for the shop popup that keeps the base close behaviour and also looks up the main
 * camera's NormalCamera.
 */
using UnityEngine;

public class ButtonCShopClose : ButtonClosePopup2 
{
	NormalCamera cameraScript;

	protected override void OnButtonStart()
	{
		base.OnButtonStart(); 

		cameraScript = Camera.main.GetComponent<NormalCamera>();
	}

	protected override void OnButtonUp()
	{
		base.OnButtonUp();
	}
}
