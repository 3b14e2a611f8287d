/*
 * Vertical counterpart of the horizontal scroll selection. Items sit anchorOffset apart along
 * local y in list order, with item 0 at the top, and move as one column. The signs flip relative
 * to the horizontal version: positive snap steps move the column up, item 0 must stay at or above
 * topAnchorPoint, and the last item must stay at or below bottomAnchorPoint. Snaps lerp item 0
 * toward targetAnchorPosition, and wrapping recycles items between top and bottom while keeping
 * the list in top-to-bottom order.
 */
using UnityEngine;

public class ScrollSelectionVertical : ScrollSelection
{
	protected override void ScrollSelectionInit()
	{
		scrollPercent = scrollPercentMin;
		ScrollToItem(2, true);
	}
	
	protected override void SetScrollDirection ()
	{
		scrollDirection = ScrollSelection.ScrollDirection.VERTICAL;
	}
	
	protected override void CalculateStartPoints ()
	{
		for (int i = 0; i < selectionItems.Count; i++) 
		{
			// Example: Count 5, anchorOffset 2 gives y values of 4, 2, 0, -2 and -4, with the
			// middle item at 0.
			selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, (selectionItems.Count / 2 * anchorOffset) - (anchorOffset * i));
		}
		
		// Both limits are measured from the middle item: topAnchorPoint lies above it and
		// bottomAnchorPoint below it, by the border counts in anchors.
		topAnchorPoint = selectionItems[(selectionItems.Count / 2)].transform.localPosition.y + (anchorBorderOffsetTop * anchorOffset);
		bottomAnchorPoint = selectionItems[(selectionItems.Count / 2)].transform.localPosition.y - (anchorBorderOffsetBottom * anchorOffset);
	}
	
	protected override float InitSnap()
	{
		prevLerpPosition = selectionItems[0].transform.localPosition.y;
		// Example: anchorOffset 2, y = 4.6: the remainder 0.6 is under half, so the result is
		// -0.6. For y = 5.4 the remainder is 1.4, so the result is 0.6.
		float offset = Mathf.Abs(selectionItems[0].transform.localPosition.y % anchorOffset);
		
		if (offset < (anchorOffset / 2))
		{
			offset = -offset;
		}
		else
		{
			offset = anchorOffset - offset;
		}

		return offset;
	}
	
	protected override void CalculateWithSnapOffset ()
	{
		// The steps are zeroed in every branch. A downward move is capped when item 0 would drop
		// below topAnchorPoint. An upward move is capped when the last item (target minus Count -
		// 1 anchors) would rise above bottomAnchorPoint. Example: target 4, anchorOffset 2,
		// topAnchorPoint 2, offset -2: 0 is below 2, so the target becomes 2.
		if(snapPositionOffset < 0 && targetAnchorPosition + (anchorOffset * snapPositionOffset) < topAnchorPoint)
		{
			targetAnchorPosition = topAnchorPoint;
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset > 0 && targetAnchorPosition - ((selectionItems.Count - 1) * anchorOffset) + (anchorOffset * snapPositionOffset) > bottomAnchorPoint)
		{
			targetAnchorPosition = bottomAnchorPoint + ((selectionItems.Count - 1) * anchorOffset);
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset > 0)
		{
			targetAnchorPosition += (anchorOffset * snapPositionOffset);
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset < 0)
		{
			targetAnchorPosition += (anchorOffset * snapPositionOffset);
			snapPositionOffset = 0;
		}
	}
	
	protected override void ExecuteSnapNotInfinite()
	{
		selectionItems[0].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x, Mathf.Lerp(selectionItems[0].transform.localPosition.y, targetAnchorPosition, SoccerUtilities.iDT * lerpToAnchorSpeed));
		
		for (byte i = 1; i < selectionItems.Count; i++)
		{
			// The other items follow item 0's delta since the last frame, so the spacing holds
			// during the lerp.
			selectionItems[i].transform.Translate(new Vector2(0, selectionItems[0].transform.localPosition.y - prevLerpPosition));
		}
		
		prevLerpPosition = selectionItems[0].transform.localPosition.y;
		if (Mathf.Abs(selectionItems[0].transform.localPosition.y - targetAnchorPosition) < 0.005f)
		{
			MoveItemsToTargetPosition();
		}
	}
	
	protected override void ExecuteSnapInfinite()
	{
		lerpProgress = Mathf.Lerp(lerpProgress, lerpProgressTarget, SoccerUtilities.iDT * lerpToAnchorSpeed);
		
		for (byte i = 0; i < selectionItems.Count; i++)
		{
			selectionItems[i].transform.Translate(new Vector2(0, lerpProgress - prevLerpProgress));
		}
		prevLerpProgress = lerpProgress;
		
		if (Mathf.Abs(lerpProgress - lerpProgressTarget) < 0.005f)
		{
			shouldSnap = false;
			snapPositionOffset = 0;
			
			// Item 0 keeps its lerped position, while items from index 1 are laid out from
			// targetAnchorPosition.
			for (byte i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, targetAnchorPosition - (anchorOffset * i));
			}
		}
	}

	
	protected override void HandleControls ()
	{
		// Holding down moves the items +10 and holding up moves them -10. Releasing snaps one
		// anchor: +1 for down, -1 for up. A wheel tick past the threshold snaps
		// scrollByMouseWheelValue anchors, with wheel up matching up.
		if (InputController.ControlDownIsPressed)
		{
			InstaMoveTheItems(10f);
		}
		else if (InputController.ControlUpIsPressed)
		{
			InstaMoveTheItems(-10f);
		}

		if (InputController.ControlDownWasReleased)
		{
			SnapToAnchor(1);
		}
		else if (InputController.ControlUpWasReleased)
		{
			SnapToAnchor(-1);
		}

		if (Input.GetAxis("Mouse ScrollWheel") > SCROLLWHEEL_THRESHOLD)
		{
			SnapToAnchor(-scrollByMouseWheelValue);
		}
		else if (Input.GetAxis("Mouse ScrollWheel") < -SCROLLWHEEL_THRESHOLD)
		{
			SnapToAnchor(scrollByMouseWheelValue);
		}
	}
	
	protected override void MoveTheItems ()
	{
		if (isDragged)
		{
			for (int i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.Translate(new Vector2(0, mouseMovementOffset));
			}
		}
		else if (currentMoveSpeed != 0)
		{
			for (int i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.Translate(new Vector2(0, currentMoveSpeed));
			}
		}
	}
	
	protected override void ClampItemsBetweenBorders()
	{
		// Only one end is corrected per call. Item 0 below topAnchorPoint is pinned there with the
		// rest laid out beneath it. Otherwise, the last item above bottomAnchorPoint is pinned
		// with the rest laid out above it. Both cases stop momentum.
		if (selectionItems[0].transform.localPosition.y < topAnchorPoint)
		{
			selectionItems[0].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x, topAnchorPoint);
			
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, topAnchorPoint - (anchorOffset * i));
			}
			currentMoveSpeed = 0;
		}
		else if (selectionItems[selectionItems.Count - 1].transform.localPosition.y > bottomAnchorPoint)
		{
			selectionItems[selectionItems.Count - 1].transform.localPosition = new Vector2(selectionItems[selectionItems.Count - 1].transform.localPosition.x, bottomAnchorPoint);
			
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[selectionItems.Count - 1 - i].transform.localPosition = new Vector2(selectionItems[selectionItems.Count - 1 - i].transform.localPosition.x, bottomAnchorPoint + (anchorOffset * i));
			}
			currentMoveSpeed = 0;
		}
	}
	
	protected override void MoveObjectsIfOutOfScreen()
	{
		// The wrap-around limit is half of Count * anchorOffset. Example: Count 5, anchorOffset 2:
		// item 0 above y 5 moves to 2 below the last item and is rotated to the list end. The loop
		// handles jumps over several anchors.
		while (selectionItems[0].transform.localPosition.y > (selectionItems.Count * anchorOffset) / 2)
		{
			GameObject firstItem = selectionItems[0];
			selectionItems[0].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x, selectionItems[selectionItems.Count - 1].transform.localPosition.y - (anchorOffset));
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i - 1] = selectionItems[i];
			}
			selectionItems[selectionItems.Count - 1] = firstItem;
		}
		
		while (selectionItems[selectionItems.Count - 1].transform.localPosition.y < -((selectionItems.Count * anchorOffset) / 2))
		{
			GameObject lastItem = selectionItems[selectionItems.Count - 1];
			selectionItems[selectionItems.Count - 1].transform.localPosition = new Vector2(selectionItems[selectionItems.Count - 1].transform.localPosition.x, selectionItems[0].transform.localPosition.y + (anchorOffset));
			for (int i = selectionItems.Count - 2; i >= 0; i--)
			{
				selectionItems[i + 1] = selectionItems[i];
			}
			selectionItems[0] = lastItem;
		}
	}

	public override void ScrollToItem (int item, bool instantly)
	{
		shouldSnap = false;
		snapPositionOffset = 0;
		currentMoveSpeed = 0f;

		if (instantly)
		{
			// Item 0 is placed at item * anchorOffset + scollToItemOffset, with the rest below it.
			// Example: item 2, anchorOffset 2, offset 0: item 0 lands at 4, so with five items,
			// item 2 sits at 0.
			float targetSelectionItemsPos = (item * anchorOffset) + scollToItemOffset;
			float additive = targetSelectionItemsPos % anchorOffset;
			if (additive > 0)
			{
				DebugTORDALOR.LogError("There seems to be an error in the vertical scroll selection");
				DebugTORDALOR.LogError("Value is: " + additive);
			}
			else
			{
				if(Mathf.Abs(additive) > anchorOffset / 2)
				{
					additive = anchorOffset + additive;
				}
			}
			
			selectionItems[0].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x, targetSelectionItemsPos);
			for (byte i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, selectionItems[0].transform.localPosition.y - (anchorOffset * i));
			}
		}
		else
		{
			DebugTORDALOR.LogError("Thís feature is not implemented yet.");
		}
	}
	
	protected override void DisableAction()
	{
		MoveItemsToTargetPosition();
	}
	
	protected void MoveItemsToTargetPosition ()
	{
		shouldSnap = false;
		snapPositionOffset = 0;
		currentMoveSpeed = 0f;

		for (byte i = 0; i < selectionItems.Count; i++)
		{
			// There is no infinite-scrolling branch here; every item is placed from
			// targetAnchorPosition.
			selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, targetAnchorPosition - (anchorOffset * i));
		}
	}

	protected override void ScrollByClick()
	{
		base.ClickedOnSelection();

		// Example: anchorOffset 2 and a click 4.2 below this object: 4.2 / 2 rounds to 2, so the
		// target rises by two anchors. The GUI camera is used outside the menu.
		float worldPointDistanceFromMouse = GameController.currentGameState == GameState.MENU ? (transform.position.y - SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition).y) : (transform.position.y - SoccerUtilities.ScreenToWorldPoint2D(ScreenInfo.GetGUICamera(), Input.mousePosition).y);
		
		SnapToAnchor(Mathf.RoundToInt(worldPointDistanceFromMouse / anchorOffset));
	}
}
