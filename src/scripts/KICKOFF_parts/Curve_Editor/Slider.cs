/*
 * Base for draggable menu sliders that move along x between minPosition and maxPosition. Each new
 * position is converted with SoccerUtilities.MapValueRange against the range -1 to 1 and reported
 * to the subclass through OnSliderChange. A click or touch on the collider starts a drag that
 * follows touch 0 until it is released. As a gamepad or keyboard selectable, left and right
 * requests nudge the slider rather than moving the selection.
 */
using UnityEngine;

public abstract class Slider : MonoBehaviour, ISelectableButton
{
	[SerializeField] private SliderDirection sliderDirection;
	[SerializeField] private float minPosition, maxPosition;
	
	/// <summary>
	/// Set by OnMouseDown and cleared on touch-up; Update only tracks the pointer while it is true.
	/// </summary>
	private bool dragInited;
	
	private enum SliderDirection
	{
		Horizontal,
		Vertical
	}
	
	protected abstract void OnSliderChange(float newValue);
	
	private void OnMouseDown()
	{
		dragInited=true;
	}
	
	private void Update()
	{
		if (dragInited)
		{
			if(InputController.instance.TouchUp(0))
			{
				dragInited = false;
				return;
			}
			
			float pos=Mathf.Clamp(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x,minPosition,maxPosition);
			// Skips changes under 0.01, so a still finger does not call OnSliderChange every
			// frame.
			if(!SoccerUtilities.IsApproximatelyEqual(pos, transform.position.x, 0.01f))
			{
				transform.position = new Vector3(pos, transform.position.y, transform.position.z);
				
				float newSliderValue = SoccerUtilities.MapValueRange(pos, -1f, 1, minPosition, maxPosition, true);
				OnSliderChange(newSliderValue);
			}
		}
	}

	#region ISelectableButton implementation
	private bool gamepad_selected;

	public GameObject selectabelButton_nextSelRight 
	{
		get
		{
			// Reading this getter is the nudge: each read shifts the slider 0.1 units right within
			// its bounds, notifies the subclass, and returns null rather than another object.
			float pos = Mathf.Clamp(transform.position.x + 0.1f, minPosition, maxPosition);
			transform.position = new Vector3(pos, transform.position.y, transform.position.z);
			
			float newSliderValue = SoccerUtilities.MapValueRange(pos, -1f, 1, minPosition, maxPosition, true);
			OnSliderChange(newSliderValue);
			return null;
		}
	}
	
	public GameObject selectabelButton_nextSelLeft 
	{
		get
		{
			float pos = Mathf.Clamp(transform.position.x - 0.1f, minPosition, maxPosition);
			transform.position = new Vector3(pos, transform.position.y, transform.position.z);
			
			float newSliderValue = SoccerUtilities.MapValueRange(pos, -1f, 1, minPosition, maxPosition, true);
			OnSliderChange(newSliderValue);
			return null;
		}
	}
	
	public GameObject selectabelButton_nextSelUp 
	{
		get
		{
			return null;
		}
	}
	
	public GameObject selectabelButton_nextSelDown 
	{
		get
		{
			return null;
		}
	}
	
	public bool selectabelButton_Selected
	{
		get
		{
			return gamepad_selected;
		}
		set
		{
			gamepad_selected = value;
		}
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardDeselect ()
	{
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardSelect ()
	{
	}

	public void SelectabelButton_OnEnterDown ()
	{
	}

	public void SelectabelButton_OnEnterUp ()
	{
	}
	#endregion
}
