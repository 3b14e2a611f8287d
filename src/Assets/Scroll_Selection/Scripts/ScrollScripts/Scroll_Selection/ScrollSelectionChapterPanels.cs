/*
 * Horizontal chapter list in which a tap within 45%–55% of the screen width sets
 * MenuController.MenuForwardButtonPressed.
 */
using UnityEngine;

public class ScrollSelectionChapterPanels : ScrollSelectionHorizontal 
{
	protected override void ClickedOnSelection()
	{
		base.ClickedOnSelection();

		if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * .45f && SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * .55f)
		{
			MenuController.MenuForwardButtonPressed = true;
		}
	}
}
