/*
 * Horizontal scroll selection for jerseys that opens at item 4 with swiping off. When a selection
 * click lands in the central band from 45% to 55% of screen width, it fires the selected item's
 * JerseyShopButton.
 */
using UnityEngine;

public class ScrollSelectionJersey : ScrollSelectionHorizontal {
	#region ScrollSelectionHorizontal overrides	
	protected override void ScrollSelectionInit()
	{
		ScrollToItem(4, true);
		SetSwipeEnabled(false);
	}	

	protected override void ClickedOnSelection()
	{
		base.ClickedOnSelection();

		if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth()*0.45f)
		{
			if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth()*0.55f)
			{
				selectedItem.GetComponentInChildren<JerseyShopButton>().OnButtonClick();
			}
		}
	}
	#endregion
}
