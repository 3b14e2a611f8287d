/*
 * On release, asks BillingManager to request item information for "MyBillingModule".
 */
using UnityEngine;
using galrerel;

public class ButtonCShopRestore : ButtonBase 
{
	NormalCamera cameraScript;
	
	protected override void OnButtonUp()
	{
		// Request BillingManager basic information
		BillingManager.Instance.RequestItemInformation("MyBillingModule");
	}
}
