/*
 * Horizontal layout and motion for a ScrollSelection. Items sit anchorOffset apart along local x
 * in list order, with item 0 leftmost, and move together as one row. Dragging, held keys and
 * momentum shift all items. Releases, wheel ticks and clicks call SnapToAnchor with a count of
 * anchor steps, and CalculateWithSnapOffset turns snapPositionOffset, in the same steps, into a
 * clamped targetAnchorPosition. Clamping keeps the row between topAnchorPoint and
 * bottomAnchorPoint, and wrapping recycles items from one end to the other while keeping the list
 * in left-to-right order.
 */
using UnityEngine;

public class ScrollSelectionHorizontal : ScrollSelection
{
	protected override void SetScrollDirection ()
	{
		scrollDirection = ScrollSelection.ScrollDirection.HORIZONTAL;
	}
	
	protected override void CalculateStartPoints ()
	{
		for (int i = 0; i < selectionItems.Count; i++) 
		{
			// Centres the row on the middle item. Example: Count 5, anchorOffset 2: Count / 2 is 2
			// by integer division, so the items land at -4, -2, 0, 2 and 4.
			selectionItems[i].transform.localPosition = new Vector2(-(selectionItems.Count / 2 * anchorOffset) + (anchorOffset * i), selectionItems[i].transform.localPosition.y);
		}
		
		// Both limits are measured from the middle item. topAnchorPoint caps how far right item 0
		// may go, and bottomAnchorPoint caps how far left the last item may go.
		topAnchorPoint = selectionItems[(selectionItems.Count / 2)].transform.localPosition.x + (anchorBorderOffsetTop * anchorOffset);
		bottomAnchorPoint = selectionItems[(selectionItems.Count / 2)].transform.localPosition.x - (anchorBorderOffsetBottom * anchorOffset);
	}
	
	protected override float InitSnap()
	{
		prevLerpPosition = selectionItems[0].transform.localPosition.x;
		// The remainder keeps the dividend's sign, hence Abs. Example: anchorOffset 2, x = -3.4:
		// the remainder is -1.4 and Abs gives 1.4, which is at least 1, so the result is -0.6.
		float offset = Mathf.Abs(selectionItems[0].transform.localPosition.x % anchorOffset);
		
		if (offset >= (anchorOffset / 2))
		{
			offset -= anchorOffset;
		}
		
		return offset;
	}
	
	protected override void CalculateWithSnapOffset()
	{
		// snapPositionOffset is zeroed in every branch, so it applies once. A rightward move is
		// capped when item 0 would pass topAnchorPoint. A leftward move is capped when the last
		// item (target plus Count - 1 anchors) would pass bottomAnchorPoint. A capped move lands
		// on the limit. Example: target -4, anchorOffset 2, Count 5, bottomAnchorPoint -2, offset
		// -1: the last item would be at 2, still inside, so the target becomes -6.
		if(snapPositionOffset > 0 && targetAnchorPosition + (anchorOffset * snapPositionOffset) > topAnchorPoint)
		{
			targetAnchorPosition = topAnchorPoint;
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset < 0 && targetAnchorPosition + ((selectionItems.Count - 1) * anchorOffset) + (anchorOffset * snapPositionOffset) < bottomAnchorPoint)
		{
			targetAnchorPosition = bottomAnchorPoint - ((selectionItems.Count - 1) * anchorOffset);
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset < 0)
		{
			targetAnchorPosition += (anchorOffset * snapPositionOffset);
			snapPositionOffset = 0;
		}
		else if (snapPositionOffset > 0)
		{
			targetAnchorPosition += (anchorOffset * snapPositionOffset);
			snapPositionOffset = 0;
		}
	}
	
	protected override void ExecuteSnapNotInfinite()
	{
		selectionItems[0].transform.localPosition = new Vector2(Mathf.Lerp(selectionItems[0].transform.localPosition.x, targetAnchorPosition, SoccerUtilities.iDT * lerpToAnchorSpeed), selectionItems[0].transform.localPosition.y);
		
		// The other items follow item 0's movement since the previous frame instead of lerping
		// themselves, which keeps their spacing while the lerp slows.
		for (byte i = 1; i < selectionItems.Count; i++)
		{
			selectionItems[i].transform.Translate(new Vector2(selectionItems[0].transform.localPosition.x - prevLerpPosition, 0));
		}
		
		prevLerpPosition = selectionItems[0].transform.localPosition.x;
		// Within 0.005 of the target, the row is placed exactly and snapping ends.
		if (Mathf.Abs(selectionItems[0].transform.localPosition.x - targetAnchorPosition) < 0.005f)
		{
			MoveItemsToTargetPosition();
		}
	}
	
	protected override void ExecuteSnapInfinite()
	{
		lerpProgress = Mathf.Lerp(lerpProgress, lerpProgressTarget, SoccerUtilities.iDT * lerpToAnchorSpeed);
		for (byte i = 0; i < selectionItems.Count; i++)
		{
			selectionItems[i].transform.Translate(new Vector2(lerpProgress - prevLerpProgress, 0));
		}
		prevLerpProgress = lerpProgress;
		
		if (Mathf.Abs(lerpProgress - lerpProgressTarget) < 0.005f)
		{
			shouldSnap = false;
			snapPositionOffset = 0;
			
			for (byte i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x + (anchorOffset * i), selectionItems[i].transform.localPosition.y);
			}
		}
	}

	
	protected override void HandleControls ()
	{
		// Holding a direction moves the items directly, +10 for left and -10 for right. Releasing
		// snaps one anchor in the matching direction. A wheel tick past the threshold snaps
		// scrollByMouseWheelValue anchors, with wheel up going the same way as right.
		if (InputController.ControlLeftIsPressed)
		{
			InstaMoveTheItems(10f);
		}
		else if (InputController.ControlRightIsPressed)
		{
			InstaMoveTheItems(-10f);
		}
		
		if (InputController.ControlLeftWasReleased)
		{
			SnapToAnchor(1);
		}
		else if (InputController.ControlRightWasReleased)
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
				selectionItems[i].transform.Translate(new Vector2(mouseMovementOffset, 0));
			}
		}
		else if (currentMoveSpeed != 0)
		{
			for (int i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.Translate(new Vector2(currentMoveSpeed, 0));
			}
		}
	}
	
	protected override void ClampItemsBetweenBorders ()
	{
		// Only one end is corrected per call. If item 0 is right of topAnchorPoint, it is pinned
		// there and the rest are laid out to its right. Otherwise, if the last item is left of
		// bottomAnchorPoint, it is pinned and the rest are laid out leftwards. Both cases stop
		// momentum.
		if (selectionItems[0].transform.localPosition.x > topAnchorPoint)
		{
			selectionItems[0].transform.localPosition = new Vector2(topAnchorPoint, selectionItems[0].transform.localPosition.y);
			
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(topAnchorPoint + (anchorOffset * i), selectionItems[i].transform.localPosition.y);
				currentMoveSpeed = 0;
			}
		}
		else if (selectionItems[selectionItems.Count - 1].transform.localPosition.x < bottomAnchorPoint)
		{
			selectionItems[selectionItems.Count - 1].transform.localPosition = new Vector2(bottomAnchorPoint, selectionItems[selectionItems.Count - 1].transform.localPosition.y);
			
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[selectionItems.Count - 1 - i].transform.localPosition = new Vector2(bottomAnchorPoint - (anchorOffset * i), selectionItems[selectionItems.Count - 1 - i].transform.localPosition.y);
				currentMoveSpeed = 0;
			}
		}
	}
	
	protected override void MoveObjectsIfOutOfScreen ()
	{
		// Wrap-around for a row spanning Count * anchorOffset centred on 0. Example: Count 5,
		// anchorOffset 2 gives a limit of -5. Item 0 at -5.2 moves to the last item's x + 2 and is
		// rotated to the list end, so index order stays left to right. The loop repeats when a
		// jump covers several anchors.
		while (selectionItems[0].transform.localPosition.x < -((selectionItems.Count * anchorOffset) / 2))
		{
			GameObject firstItem = selectionItems[0];
			selectionItems[0].transform.localPosition = new Vector2(selectionItems[selectionItems.Count - 1].transform.localPosition.x + (anchorOffset), selectionItems[0].transform.localPosition.y);
			
			for (int i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i - 1] = selectionItems[i];
			}
			selectionItems[selectionItems.Count - 1] = firstItem;
		}
		
		while (selectionItems[selectionItems.Count - 1].transform.localPosition.x > (selectionItems.Count * anchorOffset) / 2)
		{
			GameObject lastItem = selectionItems[selectionItems.Count - 1];
			selectionItems[selectionItems.Count - 1].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x - (anchorOffset), selectionItems[selectionItems.Count - 1].transform.localPosition.y);
			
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
			// Rounds the target to the nearest multiple of anchorOffset. Example: anchorOffset 2,
			// item 3, scollToItemOffset 1.5: the target is -7.5 and the remainder -1.5 exceeds
			// half an anchor, so additive becomes 0.5 and item 0 lands at -8. With an offset of
			// 0.5, the remainder -0.5 stays as it is and item 0 lands at -6.
			float targetSelectionItemsPos = (item * -anchorOffset) - scollToItemOffset;
			float additive = targetSelectionItemsPos % anchorOffset;
			if (additive > 0)
			{
				Debug.LogError("There seems to be an error in the horizontal scroll selection");
				Debug.LogError("Value is: " + additive);
			}
			else
			{
				if(Mathf.Abs(additive) > anchorOffset / 2f)
				{
					additive = anchorOffset + additive;
				}
			}
			selectionItems[0].transform.localPosition = new Vector2(targetSelectionItemsPos - additive, selectionItems[0].transform.localPosition.y);
			for (byte i = 1; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x + (anchorOffset * i), selectionItems[0].transform.localPosition.y);
			}
		}
		else
		{
			Debug.LogError("Thís feature is not implemented yet.");
		}
	}
	
	protected override void DisableAction ()
	{
		MoveItemsToTargetPosition();
	}
	
	protected void MoveItemsToTargetPosition ()
	{
		shouldSnap = false;
		snapPositionOffset = 0;
		currentMoveSpeed = 0f;
		
		if (!infinteScrolling)
		{
			for (byte i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(targetAnchorPosition + (anchorOffset * i), selectionItems[i].transform.localPosition.y);
			}
		}
		else if (lerpProgress != lerpProgressTarget)
		{
			// Infinite mode covers the remaining lerp distance at once, then respaces the row from
			// item 0.
			selectionItems[0].transform.Translate(new Vector2(lerpProgressTarget - lerpProgress, 0));
			
			for (byte i = 0; i < selectionItems.Count; i++)
			{
				selectionItems[i].transform.localPosition = new Vector2(selectionItems[0].transform.localPosition.x + (anchorOffset * i), selectionItems[i].transform.localPosition.y);
			}
		}
	}

	protected override void ScrollByClick()
	{
		base.ClickedOnSelection();

		// Measures the click's distance from this object's x in world units, using the GUI camera
		// outside the menu. Example: anchorOffset 2 and a click 4.2 to the left: 4.2 / 2 rounds to
		// 2, which snaps two anchors to the right.
		float worldPointDistanceFromMouse = GameController.currentGameState == GameState.MENU ? (transform.position.x - SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition).x) : (transform.position.x - SoccerUtilities.ScreenToWorldPoint2D(ScreenInfo.GetGUICamera(), Input.mousePosition).x);
		
		SnapToAnchor(Mathf.RoundToInt(worldPointDistanceFromMouse / anchorOffset));
	}
}
