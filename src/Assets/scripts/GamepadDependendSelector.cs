/*
 * Shows one of two objects based on InputController.useGamepadAllowed: the gamepad object when
 * true, the touch object when false. Awake applies the state at once, and Update switches only
 * when the flag changes. Either object may be left unassigned.
 */
using UnityEngine;

public class GamepadDependendSelector : MonoBehaviour
{
    [SerializeField]
	private	GameObject		activeOnGamepad;
    [SerializeField]
    private GameObject      activeOnTouch;

    private bool            lastState;

	private void Awake()
	{
		lastState = InputController.useGamepadAllowed;
		SwitchInput( InputController.useGamepadAllowed );
	}

	private void Update()
	{
		var useGamepad = InputController.useGamepadAllowed;
		
		if ( useGamepad != lastState )
		{
			SwitchInput( useGamepad );			
        }

        lastState = useGamepad;
    }

	private void SwitchInput(bool useGamepad)
	{
		if ( useGamepad )
		{
			if ( activeOnGamepad != null ) 
			{
				activeOnGamepad.SetActive( true );
			}

			if ( activeOnTouch != null )
			{
				activeOnTouch.SetActive( false );
			}		
		}
		else
		{
			if ( activeOnGamepad != null )
			{
				activeOnGamepad.SetActive( false );
			}

			if ( activeOnTouch != null )
			{
				activeOnTouch.SetActive( true );
			}
		}
    }
}
