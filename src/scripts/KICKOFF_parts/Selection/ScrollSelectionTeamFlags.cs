/*
 * Horizontal scroll selection for team flags that opens on the current team, using currentTeam - 1
 * as the item index. When a selection click lands in the central 45% to 55% screen band, it sets
 * MenuController.MenuForwardButtonPressed.
 */
using UnityEngine;

public class ScrollSelectionTeamFlags : ScrollSelectionHorizontal 
{
	#region ScrollSelectionHorizontal overrides	
	protected override void ScrollSelectionInit()
	{
		ScrollToItem(GameController.instance.currentTeam-1, true);
	}

	protected override void ClickedOnSelection()
	{
		base.ClickedOnSelection();
		
		if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth()*0.45f)
		{
			if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth()*0.55f)
			{
				MenuController.MenuForwardButtonPressed = true;
			}
		}
	}
	#endregion
}
