/*
 * On release, hides the assigned popup and then has the current menu controller close its last
 * popup; ButtonClosePopup adds nothing.
 */
using UnityEngine;

public class ButtonClosePopup : ButtonClosePopup2{}

public class ButtonClosePopup2 : ButtonBase {
	
	[SerializeField] PopupBase2 myPopup;
	
	protected override void OnButtonUp ()
	{
		myPopup.Hide(); 				
		MenuControllerParent.currentMenuController.CloseLastPopup(true);
	}
	
}
