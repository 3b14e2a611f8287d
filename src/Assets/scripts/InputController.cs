/*
 * Merges touch, mouse, keyboard and InControl gamepad input into one persistent singleton whose
 * state is mostly static, so other code reads it through static members. Each frame, Update clears
 * the one-frame release flags and turns left-stick threshold crossings into press and release
 * edges. It switches to gamepad mode on stick or button activity and back to the on-screen pads on
 * a new touch or click. LateUpdate then snapshots touch positions and the touch count, which the
 * next frame's Touching and TouchPrevPosition compare against. A coroutine polls joystick names
 * once a second, and UpdateGamePadPosition turns pad, mouse or stick input into an aim point
 * around the ball.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using miberen;
using galrerel;
using InControl;

public class InputController : MonoBehaviour
{
    /// <summary>
    /// Set by Singleton during Awake; the static members that use it (mouseOverlapsWithGuiButton,
    /// UpdateGamePadPosition) need Awake to have run first.
    /// </summary>
    public static InputController instance = null;

    /// <summary>
    /// True while the gamepad drives aiming and scrolling. Update clears it on a new touch or
    /// click, and SetUseGamepad and CheckForControllers set it. SetUseAnalogPad writes its inverse
    /// unless the state is MOUSE_RELATIVE.
    /// </summary>
    public static bool useGamepad = false;
    /// <summary>
    /// Last frame's useGamepad, so that UpdateSleepTimeOut writes Screen.sleepTimeout only when the
    /// mode actually changes.
    /// </summary>
    private static bool prevUseGamePad = false;

    /// <summary>
    /// Combined touch-plus-mouse count taken in LateUpdate; Touching returns false on any frame
    /// where the count fell below it.
    /// </summary>
    private static int prevTouchCount = 0;

    /// <summary>
    /// Per-direction latches for "left stick is past the threshold"; HandleKeyDefinitions uses them
    /// so each crossing fires one pressed edge and one released edge.
    /// </summary>
    private static bool analogLeftPressed = false;
    private static bool analogRightPressed = false;
    private static bool analogUpPressed = false;
    private static bool analogDownPressed = false;

    /// <summary>
    /// Touch positions from the previous LateUpdate; TouchPrevPosition can return them for touch
    /// ids 0 and 1 only.
    /// </summary>
    private Vector3 prevTouchPosition0 = Vector3.zero;
    private Vector3 prevTouchPosition1 = Vector3.zero;

    private static ControlState _currentControlState;

    private Camera guiCamera;

    [SerializeField]
    private LayerMask guiButtonsLayerMasks;

    /// <summary>
    /// Stick deflection beyond plus or minus 0.5 counts as a digital press in the Analog*
    /// properties, HandleKeyDefinitions and HandleAnalogPadControlls.
    /// </summary>
    private static float controllerAnalogPressThreshold = 0.5f;

    /// <summary>
    /// World-unit reach of the aim point from the ball at full on-screen pad deflection; for
    /// example, axis (1, 0) puts the point 7.5 units to the right of the ball.
    /// </summary>
    private static float maxAnalogPositionDistance = 7.5f;

    /// <summary>
    /// World-space aim point, exposed through IngamePadPosition.
    /// </summary>
    private static Vector2 gamePadPosition = Vector2.zero;
    /// <summary>
    /// Gamepad offset that accumulates a little on every UpdateGamePadPosition call and is clamped
    /// to length 1, so the aim stays put when the stick is released.
    /// </summary>
    private static Vector2 relativeControlPosition = Vector2.zero;

    /// <summary>
    /// Multiplies each gamepad step in UpdateGamePadPosition.
    /// </summary>
    public static float gamepadSensitivity = 1f;

    /// <summary>
    /// Extra reach that grows with the offset. At the default 5 and offset length 1, the radius is
    /// 7.5 + 0.75 * 1 * 5 = 11.25 units.
    /// </summary>
    [SerializeField]
    private float distanceFactor = 5f;

    /// <summary>
    /// Evaluated at the stick's magnitude to shape how strongly small and large deflections move
    /// the aim.
    /// </summary>
    public AnimationCurve gamepadSmoothCurve;

    public static int touchCount
    {
        get
        {
            // Mouse button 0 being held, pressed or released this frame adds one, so a mouse click
            // counts as a touch; GetTouchCount computes the same value.
            return (Input.touchCount + Convert.ToInt32(Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)));
        }
    }

    public static ControlState currentControlState
    {
        get
        {
            return _currentControlState;
        }
        private set
        {
            _currentControlState = value;
        }
    }

    public static bool CompareControlState(ControlState ctrlState)
    {
        if (currentControlState == ctrlState)
        {
            return true;
        }
        return false;
    }

    public static bool mouseOverlapsWithButton
    {
        get
        {
            // Casts from the mouse's world point along +z on every layer; the RaycastHit2D result
            // converts to true only when a collider was hit.
            return Physics2D.Raycast(SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition), Vector3.forward);
        }
    }

    public static bool mouseOverlapsWithGuiButton
    {
        get
        {
            // The camera is found lazily here when Start did not cache it, which happens outside
            // the INGAME state.
            if (instance.guiCamera == null)
            {
                instance.guiCamera = GameObject.Find("GUI Camera").camera;
            }
            // The mouse is mapped into the main camera's viewport coordinates, then projected back
            // through the GUI camera at a depth equal to its negated z position.
            Vector3 screenPos = Camera.main.WorldToViewportPoint(SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition));
            Vector3 worldPos = instance.guiCamera.ViewportToWorldPoint(new Vector3(screenPos.x, screenPos.y, -instance.guiCamera.transform.position.z));
            // A viewport y above 1 means the pointer is above the main camera's view, and that
            // area counts as a GUI button without a raycast.
            if (screenPos.y > 1)
            {
                return true;
            }
            // A one-unit ray that hits only colliders on the layers in guiButtonsLayerMasks.
            return Physics2D.Raycast(worldPos, Vector3.forward, 1f, instance.guiButtonsLayerMasks);
        }
    }

    /// <summary>
    /// Written only by SetUseAnalogPad, and mirrors whether the HUD pads were last shown or hidden.
    /// </summary>
    public static bool useAnalogPad
    {
        get;
        private set;
    }

    public static bool useGamepadAllowed
    {
        get
        {
            // A blocked gamepad reports false without changing useGamepad, so clearing the block
            // restores the previous mode.
            return ((gamepadBlocked == true) ? false : useGamepad);
        }
    }

    public static bool gamepadBlocked
    {
        get;
        set;
    }

    /// <summary>
    /// Set by SetUseGamepad and by the polling coroutine; while it is true, CheckDisablePads hides
    /// the on-screen pads.
    /// </summary>
    public static bool gamepadConnected
    {
        get;
        private set;
    }

    /// <summary>
    /// The first instance is kept across scene loads; any later copy destroys its own GameObject,
    /// so the static state keeps one owner.
    /// </summary>
    void Singleton()
    {
        StopAllCoroutines();
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Awake()
    {
        this.Singleton();
        StartCoroutine(CheckForControllers());
    }

    /// <summary>
    /// Runs after each scene load so the new scene's HUD pads are hidden again when a gamepad,
    /// DIRECT or MOUSE_RELATIVE control is active.
    /// </summary>
    void OnLevelWasLoaded()
    {
        CheckDisablePads();
    }

    void Start()
    {
        // Every start resets the state to the on-screen pad. The sleep timeout is set here
        // directly because UpdateSleepTimeOut acts only on a change.
        currentControlState = ControlState.PAD_ONSCREEN;
        CheckDisablePads();
        Screen.sleepTimeout = ((useGamepad == true) ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting);

        // The GUI camera is cached only in game scenes; elsewhere mouseOverlapsWithGuiButton finds
        // it on demand.
        if (GameController.currentGameState == GameState.INGAME)
        {
            this.guiCamera = GameObject.Find("GUI Camera").camera;
        }
    }

    /// <summary>
    /// This can only hide the pads, never show them; showing them again comes from touches or
    /// controller disconnects.
    /// </summary>
    private void CheckDisablePads()
    {
        if (gamepadConnected || CompareControlState(ControlState.DIRECT) || CompareControlState(ControlState.MOUSE_RELATIVE))
        {
            SetUseAnalogPad(false);
        }
    }

    private void UpdateGamepadSensitivity()
    {
    }

    void Update()
    {
        UpdateGamepadSensitivity();

        // Clearing comes before detection so that each release flag is true for exactly one frame.
        ResetKeyDefinitions();
        HandleKeyDefinitions();

        // Stick activity switches to gamepad mode before the touch check, so a touch in the same
        // frame still wins and returns to touch mode.
        HandleAnalogPadControlls();

        // A touch starting this frame, or a left click, leaves gamepad mode; the pads reappear
        // unless mouse-relative aiming is active.
        if (TouchDown(0))
        {
            useGamepad = false;

            if (CompareControlState(ControlState.MOUSE_RELATIVE) == false)
                SetUseAnalogPad(true);
        }

        // Gamepad buttons are polled only while not already in gamepad mode.
        if (useGamepad == false)
        {
            this.CheckGamepadUse();
        }

        this.UpdateSleepTimeOut();
    }

    /// <summary>
    /// LateUpdate runs after every Update, so these snapshots hold this frame's values when the
    /// next frame treats them as previous.
    /// </summary>
    void LateUpdate()
    {
        prevTouchPosition0 = this.TouchPosition(0);
        prevTouchPosition1 = this.TouchPosition(1);
        prevTouchCount = this.GetTouchCount();
    }

    private void CheckForControlChangeWindows()
    {
        if( Input.GetMouseButtonDown( 0 ) == true && Input.touchCount > 0 )
        {
            if (currentControlState != ControlState.PAD_ONSCREEN)
            {
                DebugTORDALOR.Log("Setting Control State to Pad");
                currentControlState = ControlState.PAD_ONSCREEN;
                SetUseAnalogPad(true);
            }
        }
        else if (Input.GetMouseButtonDown(0) == true && currentControlState != ControlState.MOUSE_RELATIVE)
        {
            DebugTORDALOR.Log("Setting Control State to Maus");
            currentControlState = ControlState.MOUSE_RELATIVE;
            SetUseAnalogPad(false);
        }
    }

    /// <summary>
    /// The screen never sleeps while the gamepad is in use; otherwise the system setting applies.
    /// </summary>
    private void UpdateSleepTimeOut()
    {
        if (prevUseGamePad != useGamepad)
        {
            Screen.sleepTimeout = ((useGamepad == true) ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting);
        }
        prevUseGamePad = useGamepad;
    }

    public bool TouchingButton()
    {
        // Uses touch 0, or the mouse position when there is no touch, and needs a collider tagged
        // "Button" at that world point.
        if (Physics2D.OverlapPoint(SoccerUtilities.ScreenToWorldPoint2D(TouchPosition(0))) != null && Physics2D.OverlapPoint(SoccerUtilities.ScreenToWorldPoint2D(TouchPosition(0))).CompareTag("Button") == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reports a touch that began this frame, but any left-mouse press also returns true whatever
    /// touchId is given. A caught index exception is logged and the mouse check still runs.
    /// </summary>
    public bool TouchDown(int touchId)
    {
        try
        {
            if (Input.touchCount > touchId)
            {
                Touch touch = Input.GetTouch(touchId);
                if (touch.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }
        catch (IndexOutOfRangeException e)
        {
            DebugTORDALOR.Log("OutOfRangeExceptionOccured");
            DebugTORDALOR.Log(e.StackTrace);
        }
        if (Input.GetMouseButtonDown(0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false on the frame the touch begins and on any frame where the combined count
    /// dropped, for example from two fingers to one, when touch indices can shift. Otherwise a
    /// stationary or moving touch, or a held left button, counts.
    /// </summary>
    public bool Touching(int touchId)
    {
        if (this.TouchDown(touchId) == true)
        {
            return false;
        }
        if (prevTouchCount > GetTouchCount())
        {
            return false;
        }
        try
        {
            if (Input.touchCount > touchId)
            {
                Touch touch = Input.GetTouch(touchId);
                if (touch.phase == TouchPhase.Stationary || Input.GetTouch(touchId).phase == TouchPhase.Moved)
                {
                    return true;
                }
            }
        }
        catch (IndexOutOfRangeException e)
        {
            DebugTORDALOR.Log("OutOfRangeExceptionOccured0");
            DebugTORDALOR.Log(e.StackTrace);
        }
        if (Input.GetMouseButton(0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for an ended or cancelled touch, or a left-mouse release this frame.
    /// </summary>
    public bool TouchUp(int touchId)
    {
        try
        {
            if (Input.touchCount > touchId)
            {
                Touch touch = Input.GetTouch(touchId);
                if (touch.phase == TouchPhase.Ended || Input.GetTouch(touchId).phase == TouchPhase.Canceled)
                {
                    return true;
                }
            }
        }
        catch (IndexOutOfRangeException e)
        {
            DebugTORDALOR.Log("OutOfRangeExceptionOccured1");
            DebugTORDALOR.Log(e.StackTrace);
        }
        if (Input.GetMouseButtonUp(0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Falls back to the mouse position when there is no touch with that id, so on desktop every id
    /// maps to the mouse.
    /// </summary>
    public Vector3 TouchPosition(int touchId)
    {
        try
        {
            if (Input.touchCount > touchId)
            {
                Touch touch = Input.GetTouch(touchId);
                return (Vector3)touch.position;
            }
        }
        catch (IndexOutOfRangeException e)
        {
            DebugTORDALOR.Log("OutOfRangeExceptionOccured2");
            DebugTORDALOR.Log(e.StackTrace);
        }
        return Input.mousePosition;
    }

    public Vector3 TouchPrevPosition(int touchId)
    {
        if (touchId == 0)
        {
            // On the frame a touch begins, the current position is returned, so the movement delta
            // is zero instead of jumping from a stale snapshot.
            if (this.TouchDown(0))
            {
                return TouchPosition(0);
            }
            return prevTouchPosition0;
        }
        if (touchId == 1)
        {
            if (this.TouchDown(1))
            {
                return TouchPosition(1);
            }
            return prevTouchPosition1;
        }
        // Only ids 0 and 1 are recorded in LateUpdate.
        Debug.LogError("You are trying to access the previous position of a non saved touch state. This is not possible. Returning Vector3.zero now");
        return Vector3.zero;
    }

    public int GetTouchCount()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            return (Input.touchCount + 1);
        }
        return Input.touchCount;
    }

    public static Vector3 IngamePadPosition
    {
        get
        {
            return (Vector3)gamePadPosition;
        }
    }

    /// <summary>
    /// Does nothing without a LevelController or during the GOAL state, and then useAnalogPad and
    /// useGamepad stay unchanged. Otherwise both HUD pads are reset and their parent objects shown
    /// or hidden together.
    /// </summary>
    public void SetUseAnalogPad(bool value)
    {
        if (LevelController.instance != null && LevelController.CurrentState != LevelState.GOAL)
        {
            LevelController.instance.HUDAnalogPadInst.ResetPad();
            LevelController.instance.HUDScrollAnalogPadInst.ResetPad();

            LevelController.instance.HUDAnalogPadInst.transform.parent.gameObject.SetActive(value);
            LevelController.instance.HUDScrollAnalogPadInst.transform.parent.gameObject.SetActive(value);

            useAnalogPad = value;
            
            // In mouse-relative mode, hiding the pads must not turn gamepad mode on, so useGamepad
            // is left alone there.
            if (CompareControlState(ControlState.MOUSE_RELATIVE) == false)
            {
                useGamepad = !value;
            }
        }
    }

    /// <summary>
    /// SetUseAnalogPad runs first. Its inverse write to useGamepad is then overwritten here
    /// unconditionally, which makes this work even when SetUseAnalogPad was a no-op.
    /// </summary>
    public void SetUseGamepad(bool value)
    {
        this.SetUseAnalogPad(!value);
        useGamepad = value;
        gamepadConnected = value;

        // The GameController flag makes the analytics event fire once per flag lifetime, not on
        // every call.
        if (GameController.instance.AnalyticsUsedGamePad == false && value == true)
        {
            GameController.instance.AnalyticsUsedGamePad = true;
            AnalyticsManager.Instance.LogEvent("GAMEPAD_USED", null);
        }
    }

    /// <summary>
    /// Only inside a level. Each direction held past 0.5 calls SetUseGamepad(true) again on every
    /// frame it stays held; directions not held clear their latch.
    /// </summary>
    private void HandleAnalogPadControlls()
    {
        if (LevelController.instance != null)
        {
            if (InputManager.ActiveDevice.LeftStickX > -controllerAnalogPressThreshold)
            {
                analogLeftPressed = false;
            }
            else
            {
                this.SetUseGamepad(true);
            }
            if (InputManager.ActiveDevice.LeftStickX < controllerAnalogPressThreshold)
            {
                analogRightPressed = false;
            }
            else
            {
                this.SetUseGamepad(true);
            }
            if (InputManager.ActiveDevice.LeftStickY < controllerAnalogPressThreshold)
            {
                analogUpPressed = false;
            }
            else
            {
                this.SetUseGamepad(true);
            }
            if (InputManager.ActiveDevice.LeftStickY > -controllerAnalogPressThreshold)
            {
                analogDownPressed = false;
            }
            else
            {
                this.SetUseGamepad(true);
            }
        }
    }

    /// <summary>
    /// Needs LevelController.instance; zeroes the gamepad offset so the aim restarts on the ball.
    /// </summary>
    public static void ResetGamePadPosition()
    {
        relativeControlPosition = Vector2.zero;
        gamePadPosition = LevelController.instance.ball.transform.position;
    }

    void OnDrawGizmos()
    {
    }

    public static void UpdateGamePadPosition()
    {
        // Aiming moves only in the DRAG state; in any other state the aim point stays where it is.
        if (LevelController.CurrentState == LevelState.DRAG)
        {
            float xAxis = 0f;
            float yAxis = 0f;
            float smoothDivideFactor = 1f;

            if (useGamepad == false)
            {
                // The on-screen pad maps absolutely: axes (0.5, -1) put the aim at the ball plus
                // (3.75, -7.5).
                if (CompareControlState(ControlState.PAD_ONSCREEN))
                {
                    xAxis = LevelController.instance.HUDAnalogPadInst.GetAxisX();
                    yAxis = LevelController.instance.HUDAnalogPadInst.GetAxisY();
                    gamePadPosition = LevelController.instance.ball.transform.position + new Vector3(xAxis * maxAnalogPositionDistance, yAxis * maxAnalogPositionDistance, 0);
                    LevelController.instance.shootIndicator.UpdateShootIndicatorPosition();

                }
                else if (CompareControlState(ControlState.MOUSE_RELATIVE) == true && Input.GetMouseButton(1) == false)
                {
                    gamePadPosition = SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition);
                }
            }
            else
            {
                // The stick's magnitude picks the curve value, and the curve value scales both
                // axes with a fixed 1.2 gain.
                float length = Mathf.Sqrt((InputManager.ActiveDevice.LeftStick.Vector.x * InputManager.ActiveDevice.LeftStick.Vector.x) + (InputManager.ActiveDevice.LeftStick.Vector.y * InputManager.ActiveDevice.LeftStick.Vector.y));
                Vector2 combined = new Vector2(1.2f * InputManager.ActiveDevice.LeftStick.Vector.x * instance.gamepadSmoothCurve.Evaluate(length), 1.2f * InputManager.ActiveDevice.LeftStick.Vector.y * instance.gamepadSmoothCurve.Evaluate(length));

                float xMultiplication = 1f;
                float inputDistance = Vector2.Distance(Vector2.zero, InputManager.ActiveDevice.LeftStick.Vector);
                // Near-full deflection (0.975 or more) triples the step so the aim can travel
                // fast.
                if (inputDistance >= 0.975f)
                {
                    xMultiplication = 3f;
                }

                xAxis = combined.x * xMultiplication;
                yAxis = combined.y * xMultiplication;
                // Each call adds a small step. Full right stick with a curve value of 1 gives 1.2
                // * 3 / 128, about 0.028 per call at sensitivity 1, so about 36 calls to move from
                // centre to the edge.
                smoothDivideFactor = 128f;
                
                float controllerOutputNormalizer = 1f;

                relativeControlPosition.x += (xAxis / smoothDivideFactor) * gamepadSensitivity;
                relativeControlPosition.y += (yAxis / smoothDivideFactor) * gamepadSensitivity;

                // Clamping to length 1 keeps the integrated offset inside the unit circle, so
                // pushing further only slides it along the rim.
                relativeControlPosition = Vector3.zero + Vector3.ClampMagnitude(relativeControlPosition, controllerOutputNormalizer);
                
                float distanceFromOrigin = Vector3.Distance(Vector3.zero, relativeControlPosition);
                
                // The reach grows with the offset. Length 1 gives 1 * (7.5 + 3.75) = 11.25 units,
                // and length 0.5 gives 0.5 * (7.5 + 1.875) = 4.6875 units.
                gamePadPosition = (Vector2)LevelController.instance.ball.transform.position + relativeControlPosition * (maxAnalogPositionDistance + 0.75f * (distanceFromOrigin * instance.distanceFactor));
            }

            // Runs for every branch, so the indicator also follows mouse and gamepad aiming.
            LevelController.instance.shootIndicator.UpdateShootIndicatorPosition();
        }
    }

    public bool CheckGamepadUse()
    {
        InputDevice device = InputManager.ActiveDevice;

        // Each InControl control converts to bool through its own pressed state, so any face
        // button, d-pad direction or stick axis in use switches to gamepad mode.
        if (device.Action1 || device.Action2
                    || device.Action3 || device.Action4
                    || device.DPadDown || device.DPadLeft || device.DPadRight || device.DPadUp
                    || device.LeftStickX || device.LeftStickY
                    || device.RightStickX || device.RightStickY)
        {
            this.SetUseGamepad(true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Polls once per second and reacts only to the change between "no joystick names" and "some".
    /// Connecting a second pad or swapping pads therefore changes nothing.
    /// </summary>
    IEnumerator CheckForControllers()
    {
        for (; ; )
        {
            string[] controllers = Input.GetJoystickNames();
            if (!gamepadConnected && controllers.Length > 0)
            {
                SetUseAnalogPad(false);
                useGamepad = true;
                gamepadConnected = true;

                if (MenuControllerParent.currentMenuController != null)
                {
                    // The gamepad info popup appears only when a menu controller is active; during
                    // play, connecting a pad only switches the mode.
                    MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.GAMEPADINFO, true);
                }

            }
            else if (gamepadConnected && controllers.Length == 0)
            {
                SetUseAnalogPad(true);
                useGamepad = false;
                gamepadConnected = false;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Edge detection against the latches. For example, LeftStickX at -0.6 sets
    /// AnalogLeftWasPressed; a later frame at -0.3 sets AnalogLeftWasReleased; the frame after
    /// that, ResetKeyDefinitions clears the release flag. A value of exactly -0.5 matches neither
    /// branch, so the latch keeps its state.
    /// </summary>
    private void HandleKeyDefinitions()
    {
        if (InputManager.ActiveDevice.LeftStickX < -controllerAnalogPressThreshold && !analogLeftPressed)
        {
            AnalogLeftWasPressed = true;
            analogLeftPressed = true;
        }
        else if (InputManager.ActiveDevice.LeftStickX > -controllerAnalogPressThreshold && analogLeftPressed)
        {
            AnalogLeftWasReleased = true;           
            analogLeftPressed = false;
        }

        if (InputManager.ActiveDevice.LeftStickX > controllerAnalogPressThreshold && !analogRightPressed)
        {
            AnalogRightWasPressed = true;
            analogRightPressed = true;
        }
        else if (InputManager.ActiveDevice.LeftStickX < controllerAnalogPressThreshold && analogRightPressed)
        {
            AnalogRightWasReleased = true;
            analogRightPressed = false;
        }

        if (InputManager.ActiveDevice.LeftStickY > controllerAnalogPressThreshold && !analogUpPressed)
        {
            AnalogUpWasPressed = true;
            analogUpPressed = true;
        }
        else if (InputManager.ActiveDevice.LeftStickY < controllerAnalogPressThreshold && analogUpPressed)
        {
            AnalogUpWasReleased = true;
            analogUpPressed = false;
        }

        if (InputManager.ActiveDevice.LeftStickY < -controllerAnalogPressThreshold && !analogDownPressed)
        {
            AnalogDownWasPressed = true;
            analogDownPressed = true;
        }
        else if (InputManager.ActiveDevice.LeftStickY > -controllerAnalogPressThreshold && analogDownPressed)
        {
            AnalogDownWasReleased = true;
            analogDownPressed = false;
        }
    }

    /// <summary>
    /// Only the release flags are cleared each frame; the pressed flags are not touched here.
    /// </summary>
    private void ResetKeyDefinitions()
    {
        AnalogLeftWasReleased = false;
        AnalogRightWasReleased = false;
        AnalogUpWasReleased = false;
        AnalogDownWasReleased = false;
    }

    /// <summary>
    /// Each is true for the single frame in which its stick direction returned inside the
    /// threshold.
    /// </summary>
    public static bool AnalogLeftWasReleased = false;
    public static bool AnalogRightWasReleased = false;
    public static bool AnalogUpWasReleased = false;
    public static bool AnalogDownWasReleased = false;

    /// <summary>
    /// Set when a direction crosses the threshold; ResetKeyDefinitions does not clear them.
    /// </summary>
    public static bool AnalogLeftWasPressed = false;
    public static bool AnalogRightWasPressed = false;
    public static bool AnalogUpWasPressed = false;
    public static bool AnalogDownWasPressed = false;

    /// <summary>
    /// Live level checks on the current stick position, unlike the latched edge flags.
    /// </summary>
    public static bool AnalogLeft
    {
        get
        {
            if (InputManager.ActiveDevice.LeftStickX < -controllerAnalogPressThreshold)
            {
                return true;
            }
            return false;
        }
    }

    public static bool AnalogRight
    {
        get
        {
            if (InputManager.ActiveDevice.LeftStickX > controllerAnalogPressThreshold)
            {
                return true;
            }
            return false;
        }
    }

    public static bool AnalogUp
    {
        get
        {
            if (InputManager.ActiveDevice.LeftStickY > controllerAnalogPressThreshold)
            {
                return true;
            }
            return false;
        }
    }

    public static bool AnalogDown
    {
        get
        {
            if (InputManager.ActiveDevice.LeftStickY < -controllerAnalogPressThreshold)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Only the horizontal axis of each stick is exposed.
    /// </summary>
    public static float LeftStick
    {
        get
        {
            return InputManager.ActiveDevice.LeftStickX;
        }
    }

    public static float RightStick
    {
        get
        {
            return InputManager.ActiveDevice.RightStickX;
        }
    }

    /// <summary>
    /// A release from the d-pad, the arrow key or the stick's release edge all count. Every
    /// Control* and button property returns false while ButtonBase.buttonsAllowed is false.
    /// </summary>
    public static bool ControlLeftWasReleased
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.DPadLeft.WasReleased)
            {
                return true;
            }
            else
                return (Input.GetKeyUp(KeyCode.LeftArrow) || AnalogLeftWasReleased);
        }
    }

    /// <summary>
    /// Held state from any of the three sources, for repeated movement while held.
    /// </summary>
    public static bool ControlLeftIsPressed
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return (InputManager.ActiveDevice.DPadLeft.IsPressed || Input.GetKey(KeyCode.LeftArrow) || AnalogLeft);
        }
    }

    public static bool ControlUpWasReleased
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.DPadUp.WasReleased)
            {
                return true;
            }
            else
                return (Input.GetKeyUp(KeyCode.UpArrow) || AnalogUpWasReleased);
        }
    }

    public static bool ControlUpIsPressed
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return (InputManager.ActiveDevice.DPadUp.IsPressed || Input.GetKey(KeyCode.UpArrow) || AnalogUp);
        }
    }

    public static bool ControlRightWasReleased
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.DPadRight.WasReleased)
            {
                return true;
            }
            else
                return (Input.GetKeyUp(KeyCode.RightArrow) || AnalogRightWasReleased);
        }
    }

    public static bool ControlRightIsPressed
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return (InputManager.ActiveDevice.DPadRight.IsPressed || Input.GetKey(KeyCode.RightArrow) || AnalogRight);
        }
    }

    public static bool ControlDownWasReleased
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.DPadDown.WasReleased)
            {
                return true;
            }
            else
                return (Input.GetKeyUp(KeyCode.DownArrow) || AnalogDownWasReleased);
        }
    }

    public static bool ControlDownIsPressed
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return (InputManager.ActiveDevice.DPadDown.IsPressed || Input.GetKey(KeyCode.DownArrow) || AnalogDown);
        }
    }

    /// <summary>
    /// Fires on the press frame of Action2, Backspace or Escape.
    /// </summary>
    public static bool ControlBack
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape);
        }
    }

    /// <summary>
    /// Fires on the press frame; ControlEnterUp below reports the matching release.
    /// </summary>
    public static bool ControlEnterDown
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space);

        }
    }

    public static bool ControlEnterUp
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return InputManager.ActiveDevice.Action1.WasReleased || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space);
        }
    }

    /// <summary>
    /// Action4 only, on its press frame.
    /// </summary>
    public static bool GamepadYButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.Action4.WasPressed)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Action3 on its press frame; GamepadZoomButton reads the same button.
    /// </summary>
    public static bool MenuHighscoreButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            if (InputManager.ActiveDevice.Action3.WasPressed)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Keys add plus or minus 0.2 and cancel each other when both are held. With the pad fully
    /// right plus the right key, the result is 1 / 2 + 0.2 = 0.7. The pad branch needs
    /// LevelController.instance.
    /// </summary>
    public static float GetScrollAxisX()
    {
        float additional = 0;

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            additional -= 0.2f;
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            additional += 0.2f;
        }

        if (useGamepad == false)
        {
            return LevelController.instance.HUDScrollAnalogPadInst.GetAxisX() / 2f + additional;
        }
        return InputManager.ActiveDevice.RightStickX.Value / 2f + additional;
    }

    /// <summary>
    /// Same halving and key bonus as the X axis, using Down/S and Up/W and the right stick's
    /// vertical axis.
    /// </summary>
    public static float GetScrollAxisY()
    {
        float additional = 0;

        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            additional -= 0.2f;
        }
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            additional += 0.2f;
        }

        if (useGamepad == false)
        {
            return LevelController.instance.HUDScrollAnalogPadInst.GetAxisY() / 2f + additional;
        }
        return InputManager.ActiveDevice.RightStickY.Value / 2f + additional;
    }

    /// <summary>
    /// Action1 only; keyboard and mouse do not shoot through this property.
    /// </summary>
    public static bool GamepadShootButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return InputManager.ActiveDevice.Action1.WasPressed;
        }
    }

    /// <summary>
    /// Also a left click in mouse-relative mode, or Space or Return, all on the press frame.
    /// </summary>
    public static bool GamepadBallResetButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;
            return (InputManager.ActiveDevice.Action1.WasPressed || (Input.GetMouseButtonDown(0) && currentControlState == ControlState.MOUSE_RELATIVE) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return));
        }
    }

    /// <summary>
    /// Action2 or Escape on the press frame; Backspace is not included here, unlike ControlBack.
    /// </summary>
    public static bool GamepadPauseButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false; 
            return InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape);
        }
    }
    public static bool GamepadZoomButton
    {
        get
        {
            if (ButtonBase.buttonsAllowed == false) return false;

            return InputManager.ActiveDevice.Action3.WasPressed;
        }
    }
}
