/*
 * Drives a touch-scrolled list of GameObjects along one axis. The list can be dragged, flung with
 * a decaying speed, and then snapped to an anchor; subclasses supply the axis-specific movement,
 * clamping and snap math through the abstract methods. Each frame, Update reads input, advances
 * any running snap and records the finger's per-frame world movement while dragging. On release it
 * turns the average of the last eight movements into a fling speed, then decays it, clamps or
 * wraps the items, optionally hides and scales them, and recomputes scrollPercent. Mouse callbacks
 * tell a tap from a drag by accumulated movement. Awake needs at least one item so that the
 * default scale, position and anchor points can be captured.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ScrollSelection : MonoBehaviour 
{
    protected enum ScrollAnchor 
	{
		TOP,
		CENTER,
		BOTTOM
	};
	
	protected enum ScrollDirection
	{
		HORIZONTAL,
		VERTICAL
	};

	protected const float SCROLLWHEEL_THRESHOLD = .025f;

    /// <summary>
    /// Clamped to 0..1 by CalculateScrollPercent, which Update only calls when scrolling is not
    /// infinite.
    /// </summary>
    public float scrollPercent { get; protected set; }
	[SerializeField]
	protected float anchorOffset = 2.6f;
	[SerializeField]
	protected List<GameObject> selectionItems;
	[SerializeField]
	protected ScrollAnchor scrollAnchor = ScrollAnchor.CENTER;
	[SerializeField]
	private float maxScale = 1.35f;
	protected float lerpToAnchorSpeed = 6f;
	protected ScrollDirection scrollDirection;
	[SerializeField]
	protected bool infinteScrolling = false;
    [SerializeField]
    protected bool useScaleMiddleObject = false;
    /// <summary>
    /// Taken from the first item in Awake and used as the resting scale for every item.
    /// </summary>
    private Vector3 defaultScale;
	[SerializeField]
    protected bool useDeactivateItemsAtBorder = false;
	[SerializeField]
	protected float deactivateTopBorder;
	[SerializeField]
    protected float deactivateBottomBorder;
 	[SerializeField]
    protected float anchorBorderOffsetTop;
	[SerializeField]
    protected float anchorBorderOffsetBottom = 1;
	[SerializeField]
    protected float scollToItemOffset = 0;
	/// <summary>
	/// Amount of fling speed removed per second of frame time, before the frame time is clamped.
	/// </summary>
	protected float scrollingSlowdownValue = 1;
	[SerializeField]
    protected bool shouldBeScrolledByClick = true;
	[SerializeField]
    protected int scrollByMouseWheelValue = 1;
    private Vector2 defaultLocalPosition;
	public GameObject selectedItem {get; private set;}

	public int countItems { get {return selectionItems.Count;} }

	/// <summary>
	/// Holds the item offset, which indicates how many items to scroll over. Default it set to 0 which is no change.
	/// </summary>
	protected int snapPositionOffset = 0;
	/// <summary>
	/// The determines whether this script to be controled.
	/// Default value is <code>true</code>.
	/// </summary>
	private bool swipeEnabledGetter = true;
	/// <summary>
	/// The getter also requires the global ButtonBase.buttonsAllowed, while the setter only writes
	/// the local flag.
	/// </summary>
	protected bool swipeEnabled { get {return swipeEnabledGetter && ButtonBase.buttonsAllowed;} set{swipeEnabledGetter = value; }}
	/// <summary>
	/// Guards one-time setup, so a later Awake call only re-snaps.
	/// </summary>
	private bool inited;
	/// <summary>
	/// Whether the selection is being dragged.
	/// </summary>
	protected bool isDragged;
	/// <summary>
	/// Whether to snap to the anchor.
	/// </summary>
	protected bool shouldSnap;

	/// <summary>
	/// Fling speed after release, in world units per frame averaged from the drag; its sign gives
	/// the direction.
	/// </summary>
	protected float currentMoveSpeed;
	protected float topAnchorPoint;
	protected float bottomAnchorPoint;
	protected float targetAnchorPosition;
	protected float prevLerpPosition;
	protected float mouseMovementOffset;
    protected float scrollPercentMin;
    protected float scollPercentMax;
    private GameObject prevSelectedItem;
    [SerializeField]
    private ShopItemPoints itemPoints;

    protected float lerpProgress;
    protected float lerpProgressTarget;
    protected float prevLerpProgress;


	private float mouseDragDistance;
	private bool clickInited;

	/// <summary>
	/// Last eight per-frame drag movements, newest at index 0; Update shifts them each dragged
	/// frame.
	/// </summary>
	private float[] lastMouseMovementOffsets = new float[8] {0,0,0,0,0,0,0,0};


	/// <summary>
	/// Cleared on press so that movement from an earlier drag cannot feed into the next fling.
	/// </summary>
	private void ResetLastMouseMovementOffsets(){for(int index=0; index<lastMouseMovementOffsets.Length; index++){lastMouseMovementOffsets[index]=0;}}



	protected virtual void Awake()
	{
		if(!infinteScrolling)
		{
			scrollPercent = scrollPercentMin;
		}
		if(!inited)
		{
			// Indexes the first item, so this throws on an empty list.
			defaultScale = selectionItems[0].transform.localScale;
            defaultLocalPosition = new Vector2(selectionItems[0].transform.localPosition.x, selectionItems[0].transform.localPosition.y);
			CalculateStartPoints();
            scrollPercentMin = topAnchorPoint;
            // Limit used for scrollPercent. For example, with top 0, bottom -5.2, spacing 2.6 and
            // 5 items: (4 - 2) * 2.6 gives 5.2.
            scollPercentMax = topAnchorPoint + ((selectionItems.Count - 1) - ((topAnchorPoint - bottomAnchorPoint)/anchorOffset)) * anchorOffset;
			SetScrollDirection();
			ScrollSelectionInit();
            if (itemPoints != null)
            {
                itemPoints.Init(this);
            }
			inited = true;
		}
		else
		{
			SnapToAnchor(true);
		}
	}

	protected virtual void ScrollSelectionInit()
	{
	}




	protected virtual void ClickedOnSelection()
	{

	}

	protected virtual void ScrollSelectionUpdate()
	{
	}

	public void ScrollToItem(int item)
	{
		ScrollToItem(item, false); 
	}
	public abstract void ScrollToItem(int item, bool instantly);

	protected void SnapToAnchor()
	{
		SnapToAnchor(false);
	}
	
	/// <summary>
	/// Stops dragging and flinging, then snaps itemOffset items away from the anchor the snap
	/// resolves to.
	/// </summary>
	protected void SnapToAnchor(int itemOffset)
	{
		snapPositionOffset = itemOffset;

		isDragged = false;
		shouldSnap = false;
		currentMoveSpeed = 0;

		SnapToAnchor(true);
	}

	/// <summary>
	/// If a snap is already running and breakCurrentScrolling is true, the target is kept and only
	/// the item offset is applied again. Without a running snap, a new target is computed. With a
	/// running snap and false, nothing happens.
	/// </summary>
	protected void SnapToAnchor(bool breakCurrentScrolling)
	{
		if(!shouldSnap || breakCurrentScrolling)
		{
			if(!breakCurrentScrolling || !shouldSnap)
			{
				shouldSnap = true;

				float snapDistance = InitSnap();
				if(infinteScrolling)
				{
					lerpProgress = 0;
					prevLerpProgress = 0;
					lerpProgressTarget = snapDistance;
				}

				// The vertical target is clamped between topAnchorPoint and bottomAnchorPoint plus
				// one spacing per extra item. Horizontal runs toward negative x, so there, for
				// example, top 0, bottom 0, spacing 2.6 and 4 items give the range -7.8..0.
				if(scrollDirection == ScrollDirection.VERTICAL)
				{
					if(prevLerpPosition + snapDistance < topAnchorPoint)
					{
						targetAnchorPosition = topAnchorPoint;
					}
					else if(prevLerpPosition + snapDistance > bottomAnchorPoint + (anchorOffset * (selectionItems.Count - 1)))
					{
						targetAnchorPosition = bottomAnchorPoint + (anchorOffset * (selectionItems.Count - 1));
					}
					else
					{
						targetAnchorPosition = prevLerpPosition + snapDistance;
					}
				}
				else
				{
					if(prevLerpPosition + snapDistance > topAnchorPoint)
					{
						targetAnchorPosition = topAnchorPoint;
					}
					else if(prevLerpPosition + snapDistance < bottomAnchorPoint - (anchorOffset * (selectionItems.Count - 1)))
					{
						targetAnchorPosition = bottomAnchorPoint - (anchorOffset * (selectionItems.Count - 1));
					}
					else
					{
						targetAnchorPosition = prevLerpPosition + snapDistance;
					}
				}
			}

			// Infinite lists shift lerpProgressTarget by spacing times offset, so an offset of -2
			// at 2.6 lowers it by 5.2.
			if(!infinteScrolling)
			{
				CalculateWithSnapOffset();
			}
			else
			{
				if(snapPositionOffset > 0)
				{
					lerpProgressTarget += anchorOffset * snapPositionOffset;
				}
				else if(snapPositionOffset < 0)
				{
					lerpProgressTarget -= anchorOffset * -snapPositionOffset;
				}
			}
		}
	}



	//ONLY FOR CHECK ANCHOR POS
	void OnDrawGizmos () 
	{
		// Editor marker showing the current horizontal snap target.
		if(scrollDirection == ScrollDirection.HORIZONTAL)
		{
			Gizmos.DrawCube(transform.position + new Vector3(targetAnchorPosition, 0, 0), new Vector3(1f, 1f, 1f));
		}
	}

	void Snap()
	{
		if(shouldSnap)
		{
			if(!infinteScrolling)
			{
				ExecuteSnapNotInfinite();
			}
			else
			{
				ExecuteSnapInfinite();
			}
		}
	}

	/// <summary>
	/// Scaled by unscaledDeltaTime, so moveValue acts per second even when timeScale is changed;
	/// any drag, fling or snap is cancelled first.
	/// </summary>
	protected void InstaMoveTheItems(float moveValue)
	{
		shouldSnap = false;
		isDragged = false;
		snapPositionOffset = 0;
		currentMoveSpeed = 0;
		if(scrollDirection == ScrollDirection.VERTICAL)
		{
			for(int counter = 0; counter < selectionItems.Count; counter++)
			{
				selectionItems[counter].transform.Translate(new Vector2(0, moveValue * Time.unscaledDeltaTime));
			}
		}
		else
		{
			for(int counter = 0; counter < selectionItems.Count; counter++)
			{
				selectionItems[counter].transform.Translate(new Vector2(moveValue * Time.unscaledDeltaTime, 0));
			}
		}
	}

	protected abstract void ExecuteSnapNotInfinite();
	protected abstract void ExecuteSnapInfinite();
	protected abstract void HandleControls();
	protected abstract void MoveTheItems();
    protected abstract void ClampItemsBetweenBorders();
	protected abstract void MoveObjectsIfOutOfScreen();
	/// <summary>
	/// Calculates the target position with snap offset used for the snap function
	/// </summary>
	protected abstract void CalculateWithSnapOffset();
	protected abstract void SetScrollDirection();
    protected abstract void CalculateStartPoints();
	protected abstract void ScrollByClick();
	protected abstract float InitSnap();


	/// <summary>
	/// Averages only the non-zero entries, so frames without movement do not weaken the fling: 0.2,
	/// 0.1 and six zeros give 0.15.
	/// </summary>
	private float ReturnLastMouseMovementOffsets()
	{
		float value = 0;

		int emptyPositions = 0;

		for(int index=0; index<lastMouseMovementOffsets.Length; index++)
		{
			if(SoccerUtilities.IsApproximatelyEqual(lastMouseMovementOffsets[index], 0, 0.0001f))
			{
				emptyPositions ++;
			}
			else
			{
				value += lastMouseMovementOffsets[index];
			}
		}
		if(lastMouseMovementOffsets.Length - emptyPositions == 0){return 0;}

		return value/(lastMouseMovementOffsets.Length - emptyPositions);
	}




    void Update()
    {
        // HandleControls only if swipe is enabled
        if (swipeEnabled)
        {
			HandleControls();
        }
		Snap();

		if(isDragged && swipeEnabled)
		{
			if(scrollDirection == ScrollDirection.VERTICAL)
			{
				// World-space delta on the scroll axis between this frame's touch and the previous
				// one.
				mouseMovementOffset = (SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).y - SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPrevPosition(0)).y);
				// Shifts every entry one slot back, dropping the oldest, before the newest is
				// stored at 0.
				for(int index=lastMouseMovementOffsets.Length-1; index>0 ; index--)
				{
					lastMouseMovementOffsets[index] = lastMouseMovementOffsets[index-1];
				}
				lastMouseMovementOffsets[0] = mouseMovementOffset;
			}
			else
			{
				mouseMovementOffset = (SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x - SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPrevPosition(0)).x);
	
				for(int index=lastMouseMovementOffsets.Length-1; index>0 ; index--)
				{
					lastMouseMovementOffsets[index] = lastMouseMovementOffsets[index-1];
				}
				lastMouseMovementOffsets[0] = mouseMovementOffset;
			}
		}
		else
		{
			mouseMovementOffset = 0;
		}






		// A release with no recorded movement snaps at once; otherwise the fling runs until its
		// speed crosses zero.
		if(isDragged && swipeEnabled && InputController.instance.TouchUp(0))
		{
			isDragged = false;
			currentMoveSpeed = ReturnLastMouseMovementOffsets();
			if(currentMoveSpeed == 0){SnapToAnchor();}
		}

		// The direction is taken before the decay, so a sign change below shows that the speed
		// passed zero.
		sbyte currentMoveDirection = (sbyte)(currentMoveSpeed > 0 ? 1 : -1);
		if(swipeEnabled)
		{
			MoveTheItems();
			if(currentMoveSpeed != 0)
			{
				// Frame time is capped at 0.02, so with a slowdown of 1 a 0.05 s frame still
				// subtracts only 0.02.
				currentMoveSpeed -= scrollingSlowdownValue * currentMoveDirection * Mathf.Clamp(SoccerUtilities.iDT, 0, .02f);
			}
		}
		//If changed to opposite direction, reset
		if((currentMoveSpeed < 0 && currentMoveDirection > 0) || (currentMoveSpeed > 0 && currentMoveDirection < 0))
		{
			currentMoveSpeed = 0;
			SnapToAnchor();
		}

		// Bounded lists are clamped to their ends, and infinite lists move items that leave the
		// screen.
		if(!infinteScrolling)
		{
            ClampItemsBetweenBorders();
		}
		else
		{
			MoveObjectsIfOutOfScreen();
		}

		if(useDeactivateItemsAtBorder)
		{
			DeactivateItemsOutsideBorders(deactivateTopBorder, deactivateBottomBorder);
		}
        if (useScaleMiddleObject)
        {
            ChooseSelectedItem();
        }
		if(!infinteScrolling)
		{
			CalculateScrollPercent();
		}

        ScrollSelectionUpdate();
	}

    /// <summary>
    /// Items within one spacing of the origin are scaled by temp = 1 - |pos| / spacing. With
    /// spacing 2.6 and pos 1.3, temp is 0.5, halfway from default to maxScale. The item within half
    /// a spacing becomes selectedItem, and its ISwipeSelectionButton children are notified once per
    /// change.
    /// </summary>
    protected void ChooseSelectedItem()
    {
        for (int i = 0; i < selectionItems.Count; i++)
        {
            if (scrollDirection == ScrollDirection.VERTICAL)
            {
                if (selectionItems[i].transform.localPosition.y > -anchorOffset && selectionItems[i].transform.localPosition.y < anchorOffset)
                {
					if(selectionItems[i].transform.localPosition.y > - anchorOffset/2 && selectionItems[i].transform.localPosition.y < anchorOffset/2)
					{
						selectedItem = selectionItems[i];
						if(prevSelectedItem != selectedItem)
						{
							MonoBehaviour[] scripts = selectedItem.GetComponentsInChildren<MonoBehaviour>();
							foreach(MonoBehaviour script in scripts)
							{
								if(script is ISwipeSelectionButton)
								{
									((ISwipeSelectionButton)script).OnButtonSwipeSelected();
								}
							}
							prevSelectedItem = selectedItem;
						}
					}
                    float temp;
                    temp = Mathf.Abs(1 - (Mathf.Abs(selectionItems[i].transform.localPosition.y) / anchorOffset));
                    selectionItems[i].transform.localScale = new Vector3(defaultScale.x + temp * (maxScale - defaultScale.x), defaultScale.y + temp * (maxScale - defaultScale.y), 1);
                }
                else
                {
                    if (selectionItems[i].transform.localScale != defaultScale)
                        selectionItems[i].transform.localScale = defaultScale;
                }
            }
            else
            {
                if (selectionItems[i].transform.localPosition.x > -anchorOffset && selectionItems[i].transform.localPosition.x < anchorOffset)
                {
					if(selectionItems[i].transform.localPosition.x > - anchorOffset/2 && selectionItems[i].transform.localPosition.x < anchorOffset/2)
					{
						selectedItem = selectionItems[i];
						if(prevSelectedItem != selectedItem)
						{
							MonoBehaviour[] scripts = selectedItem.GetComponentsInChildren<MonoBehaviour>();
							foreach(MonoBehaviour script in scripts)
							{
								if(script is ISwipeSelectionButton)
								{
									((ISwipeSelectionButton)script).OnButtonSwipeSelected();
								}
							}
							prevSelectedItem = selectedItem;
						}
					}
                    float temp;
                    temp = Mathf.Abs(1 - (Mathf.Abs(selectionItems[i].transform.localPosition.x) / anchorOffset));
                    selectionItems[i].transform.localScale = new Vector3(defaultScale.x + temp * (maxScale - defaultScale.x), defaultScale.y + temp * (maxScale - defaultScale.y), 1);
                    if (scrollAnchor == ScrollAnchor.TOP)
                    {
                        // With a top anchor, the item is lowered by (scale ratio - 1). With
                        // default 1 and maxScale 1.35, the centred item sits 0.35 below
                        // defaultLocalPosition.y.
                        selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, defaultLocalPosition.y - ((defaultScale.y + temp * (maxScale - defaultScale.y)) / defaultScale.y) + 1);
                    }
                }
                else
                {
                    if (selectionItems[i].transform.localScale != defaultScale)
                        selectionItems[i].transform.localScale = defaultScale;
                    if (scrollAnchor == ScrollAnchor.TOP)
                    {
                        if ((Vector2)selectionItems[i].transform.localPosition != new Vector2(selectionItems[i].transform.localPosition.x, defaultLocalPosition.y))
                        {
                            selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, defaultLocalPosition.y);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the first item's position between the limits to 0..1; for example, min 0, max 5.2 and
    /// position 2.6 give 0.5.
    /// </summary>
    protected void CalculateScrollPercent()
    {
        if(scrollDirection == ScrollDirection.VERTICAL)
        {
            scrollPercent = (selectionItems[0].transform.localPosition.y - scrollPercentMin) / (scollPercentMax - scrollPercentMin);
        }
        else
        {
            scrollPercent = (selectionItems[0].transform.localPosition.x - scrollPercentMin) / (scollPercentMax - scrollPercentMin);
        }
        scrollPercent = Mathf.Clamp01(scrollPercent);
    }


    /// <summary>
    /// Starts a drag and marks a possible tap, cancelling any snap, offset and fling in progress.
    /// </summary>
    void OnMouseDown()
    {
		if(swipeEnabled)
		{
			isDragged = true;
			shouldSnap = false;
			snapPositionOffset = 0;
			mouseDragDistance = 0;
			currentMoveSpeed = 0;
			clickInited = true;
			ResetLastMouseMovementOffsets();
		}
    }
	void OnMouseDrag()
	{
		if(clickInited)
		{
			// Adds up the drag movement computed in Update; beyond 0.3 world units the press no
			// longer counts as a tap.
			mouseDragDistance += Mathf.Abs(mouseMovementOffset);
			if(mouseDragDistance > .3f)
			{
				clickInited = false;
			}
		}
	}
	void OnMouseUp()
	{
		if(clickInited && ButtonBase.buttonsAllowed && swipeEnabled)
		{
			ClickedOnSelection();
			if(shouldBeScrolledByClick)
			{
				ScrollByClick();
			}
		}
	}

	/// <summary>
	/// Used so the ScrollSelection doesn't move along in the MenuController
	/// </summary>
	public void SetSwipeEnabled(bool value)
	{
		// Disabling stops motion and snaps, so the list does not stay between anchors.
		swipeEnabled = value;
		if(!value)
		{
			currentMoveSpeed = 0;
			isDragged = false;
			SnapToAnchor();
		}
	}

	/// <summary>
	/// Items are kept active only inside the inclusive range bottomBorder..topBorder on the scroll
	/// axis.
	/// </summary>
	private void DeactivateItemsOutsideBorders(float topBorder, float bottomBorder)
	{
		if(scrollDirection == ScrollDirection.VERTICAL)
		{
			for(int counter = 0; counter < selectionItems.Count; counter++)
			{
				if(selectionItems[counter].transform.localPosition.y <= topBorder && selectionItems[counter].transform.localPosition.y >= bottomBorder)
				{
					selectionItems[counter].gameObject.SetActive(true);
				}
				else
				{
					selectionItems[counter].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for(int counter = 0; counter < selectionItems.Count; counter++)
			{
				if(selectionItems[counter].transform.localPosition.x <= topBorder && selectionItems[counter].transform.localPosition.x >= bottomBorder)
				{
					selectionItems[counter].gameObject.SetActive(true);
				}
				else
				{
					selectionItems[counter].gameObject.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Destroys and unlists the item; an index out of range is logged instead of thrown. Point
	/// markers are only updated after setup has run.
	/// </summary>
	public void RemoveItemFromSelection(int itemId)
	{
		try
		{
		Destroy(selectionItems[itemId].gameObject);
		selectionItems.RemoveAt(itemId);
            if(inited && itemPoints != null)
            {
                itemPoints.RemovePoint(itemId);
            }
		}
		catch(System.ArgumentOutOfRangeException e)
		{
			Debug.LogError("You tried to remove an item from the scroll selection that doesn't exist. Please fix that call. Here is your exception:");
			Debug.LogError(e.StackTrace);
		}
	}

	/// <summary>
	/// Hands cleanup on disable to the subclass.
	/// </summary>
	void OnDisable()
	{
		DisableAction();
	}
	protected abstract void DisableAction();
}
