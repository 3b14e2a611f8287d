/*
 * Close button for a popup, using ButtonClosePopup2's behavior; on start it also caches the main
 * camera's NormalCamera.
 */
using UnityEngine;

public class NEM_Close : ButtonClosePopup2 {
	
	private NormalCamera cameraScript;

	protected override void OnButtonStart ()
	{
		base.OnButtonStart ();
		cameraScript = Camera.main.GetComponent<NormalCamera>();
	}
	
	protected override void OnButtonUp ()
	{

		base.OnButtonUp ();
	}
}
