/*
 * Option-menu close button that defers all its release handling to ButtonClosePopup2.
 */
using UnityEngine;

public class ButtonCloseOptionMenu : ButtonClosePopup2 {
	protected override void OnButtonUp ()
	{
		base.OnButtonUp();
	}
}
