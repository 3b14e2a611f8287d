/*
 * Drives a 2D perspective camera that follows the tagged ball, lets the player scroll it by touch,
 * mouse or scroll axes, and zooms it by pinch, mouse wheel or the OnZoom toggle. All movement is
 * kept inside four border objects found by name, which are turned into allowed camera centre
 * limits by subtracting half the ScreenInfo screen size. Zoom requests from the wheel and OnZoom
 * are stored and then stepped each frame by ExecuteControllerZoom, while pinch zoom changes the
 * field of view right away inside Scrolling. Update runs scrolling first and falls back to
 * TrackPlayer whenever currentlyScrolling is false. The static camZoomBeforeLevelEnded carries the
 * last field of view across scene loads.
 */
using UnityEngine;

public class NormalCamera : ICameraBehaviour
{

	/// <summary>
	/// Limits for pinch and mouse wheel zoom, in degrees of vertical field of view.
	/// </summary>
	private const float MIN_ZOOM_FOV = 40.0f;
	private const float MAX_ZOOM_FOV = 85.0f;

	/// <summary>
	/// Set in Awake and used by the static ApplyNewScreenBorders, so only the most recently
	/// awakened camera receives border updates.
	/// </summary>
	public static NormalCamera instance;

	/// <summary>
	/// Distance the ball may move away from the camera centre before TrackPlayer starts following
	/// on that axis.
	/// </summary>
	public float xMargin = 1f;
	public float yMargin = 1f;

	/// <summary>
	/// Multiplied by Time.deltaTime to give the Lerp fraction in TrackPlayer. At 8 and 60 fps each
	/// frame covers about 13% of the remaining gap.
	/// </summary>
	public float xSmooth = 8f;
	public float ySmooth = 8f;

	public float xDragMargin = 1f;

	/// <summary>
	/// Only the sign is used: negative pushes tracking toward the left or bottom border, positive
	/// toward the right or top, and zero turns the push off.
	/// </summary>
	public float xOffset = 0f;
	public float yOffset = 0f;

	public float levelWidth = 20f;

	/// <summary>
	/// Written every LateUpdate and read in Awake, so a reloaded level starts at the previous zoom.
	/// The value -1 means nothing has been recorded yet.
	/// </summary>
	public static float camZoomBeforeLevelEnded = -1.0f;

	private Vector3 startPosition;
	private Transform player;

	private GameObject leftLevelBorderObject;
	private GameObject rightLevelBorderObject;
	private GameObject bottomLevelBorderObject;
	private GameObject topLevelBorderObject;

	/// <summary>
	/// Allowed range for the camera centre, which is the border object position moved inward by
	/// half the screen size. If the level is shorter than the screen, bottomBorder can end up above
	/// topBorder.
	/// </summary>
	private float leftBorder;
	private float rightBorder;
	private float bottomBorder;
	private float topBorder;

	private float screenWidth;
	private float screenHeight;

	private float zoomFactor = 1f;

	/// <summary>
	/// Set by DisableScrolling, and while true Update skips Scrolling completely.
	/// </summary>
	private bool scrollingBlocked = false;
	/// <summary>
	/// While true the camera is under manual control and TrackPlayer is not called from Update.
	/// </summary>
	public bool currentlyScrolling = false;
	private bool currentlyZooming = false;
	/// <summary>
	/// Seconds left before manual scrolling gives control back to player tracking. A touch drag
	/// sets it to 1.5 and it counts down after release.
	/// </summary>
	private float scrollResetCounter = 0.0f;

	/// <summary>
	/// Pinch baseline: finger distance in normalized screen units, plus the field of view and
	/// camera position when the pinch began. Clamping and the fit-to-width case reset these values.
	/// </summary>
	private float zoomStartDistance;
	private float zoomStartCamFOV;
	private Vector3 zoomTargetPosition;
	private Vector3 zoomStartCamPosition;
	/// <summary>
	/// Cleared whenever fewer than two touches are present, so the next two-finger touch records a
	/// fresh baseline.
	/// </summary>
	private bool zoomInit = false;
	private float zoomFactorEnd;
	/// <summary>
	/// Set by ResetScrolling. While true, Scrolling is skipped until touch 0 is released or a
	/// stepped zoom finishes.
	/// </summary>
	private bool scrollingResetFlag = false;

	private EnemyOutIndicator enemyOutIndicatorScript;

	/// <summary>
	/// Endpoints for the OnZoom toggle. HandleHorizontalZoom lowers the max to the fit-to-width
	/// field of view when the level is narrower than the view.
	/// </summary>
	private float controllerZoomMinFov = 65.0f;
	private float controllerZoomMaxFov = 85.0f;
	private bool currentlyControllerZooming = false;
	private float controllerZoomStartFOV = 0.0f;
	private float controllerZoomTargetFOV = 0.0f;
	private float controllerZoomTimer = 0.0f;
	private float controllerZoomTime = 0.0f;

	private Camera myCamera;
	private Transform myCameraTransform;
	
	/* INTERFACES */

	public bool blockedByAnalogPad { get; private set; }
	
	/// <summary>
	/// Blocking also clears currentlyScrolling, so the camera goes back to following the ball at
	/// once. Unblocking marks it as scrolling.
	/// </summary>
	public void BlockScrolling(bool blocked)
	{
		blockedByAnalogPad = blocked;
		currentlyScrolling = !blocked;
	}

	public bool GetCurrentlyControllerZooming
	{
		get
		{
			return currentlyControllerZooming;
		}
	}
	
	public float GetControllerTargetZoom
	{
		get
		{
			return controllerZoomTargetFOV;
		}
	}
	
	public float GetZoomFactor()
	{
		return zoomFactor;
	}
	
	/// <summary>
	/// Switches to the farther endpoint when already at one, otherwise goes to the nearer one. At
	/// 70: 70-65=5 is less than 85-70=15, so it goes to 65. At 80 it goes to 85. A tie at 75 goes
	/// to 85.
	/// </summary>
	public void OnZoom()
	{
		float currentFOV = myCamera.fieldOfView;
		
		if (currentFOV == controllerZoomMinFov)
		{
			RequestControllerZoomTo(controllerZoomMaxFov);
		}
		else if(currentFOV == controllerZoomMaxFov)
		{
			RequestControllerZoomTo(controllerZoomMinFov);
		}
		else if(currentFOV - controllerZoomMinFov < controllerZoomMaxFov - currentFOV)
		{
			RequestControllerZoomTo(controllerZoomMinFov);
		}
		else
		{
			RequestControllerZoomTo(controllerZoomMaxFov);
		}
	}
	
	/// <summary>
	/// Ignored while a stepped zoom is running. Duration is 1 second per 30 degrees, so 85 to 65
	/// takes about 0.67 s. Calling ResetScrolling and then EnableScrolling clears manual scrolling
	/// and holds off Scrolling until the zoom ends or touch 0 lifts.
	/// </summary>
	private void RequestControllerZoomTo(float targetZoom)
	{
		if(!currentlyControllerZooming)
		{
			ResetScrolling();
			EnableScrolling();
			
			currentlyControllerZooming = true;
			controllerZoomStartFOV = myCamera.fieldOfView;
			controllerZoomTargetFOV = targetZoom;
			controllerZoomTimer = 0.0f;
			controllerZoomTime = Mathf.Abs(myCamera.fieldOfView - targetZoom)/30;
		}
	}

	/// <summary>
	/// Same as the one-argument overload, but the duration is scaled by zoomTimeFactor. The mouse
	/// wheel passes 0.5, so a 20 degree change takes about 0.33 s.
	/// </summary>
	private void RequestControllerZoomTo(float targetZoom,float zoomTimeFactor)
	{
		if(!currentlyControllerZooming)
		{
			ResetScrolling();
			EnableScrolling();
			
			currentlyControllerZooming = true;
			controllerZoomStartFOV = myCamera.fieldOfView;
			controllerZoomTargetFOV = targetZoom;
			controllerZoomTimer = 0.0f;
			controllerZoomTime = Mathf.Abs(myCamera.fieldOfView - targetZoom)/30*zoomTimeFactor;
		}
	}
	
	/// <summary>
	/// Interpolates linearly from the start field of view to the target over controllerZoomTime,
	/// then snaps exactly to the target. After each step it reclamps the camera position and
	/// recomputes the borders. The final step also clears scrollingResetFlag so touch scrolling can
	/// resume.
	/// </summary>
	private void ExecuteControllerZoom()
	{	
		controllerZoomTimer += Time.deltaTime;
		if(controllerZoomTimer >= controllerZoomTime)
		{
			myCamera.fieldOfView = controllerZoomTargetFOV;
			
			HandleHorizontalZoom();
			SetNewScreenBorders();
			
			currentlyControllerZooming = false;
			scrollingResetFlag = false;
		}
		else
		{
			myCamera.fieldOfView = Mathf.Lerp(controllerZoomStartFOV,controllerZoomTargetFOV,controllerZoomTimer/controllerZoomTime);
			
			HandleHorizontalZoom();
			SetNewScreenBorders();
			
			// Keeps following the ball during the zoom, because Update skips TrackPlayer only when
			// currentlyScrolling is true, and the zoom request has already cleared it.
			TrackPlayer();
		}
	}
	
	/// <summary>
	/// Only stops stepping, which leaves the field of view wherever the last step put it.
	/// </summary>
	public void InterruptCurrentlyControllerZooming()
	{
		currentlyControllerZooming = false;
	}
	
	/// <summary>
	/// Turns the vertical field of view into visible half width and height at the camera's distance
	/// |z|. Example: 60 degrees, aspect 1.778, z of -10 gives tan(30°)*1.778*10, about 10.26 half
	/// width. If the full view is narrower than the level, the camera is shifted so the view edges
	/// stay inside the border objects. Otherwise the field of view is reduced until the view width
	/// exactly matches the level width.
	/// </summary>
	private void HandleHorizontalZoom()
	{
		float newFOVHorizontalRad = myCamera.fieldOfView * Mathf.PI/180;
		float newHorizontalFOV = 2*Mathf.Atan( Mathf.Tan(newFOVHorizontalRad / 2) * myCamera.aspect );
		float newFOVHorizontalRadHalf = myCamera.fieldOfView * Mathf.PI/180;
		float newHalfWidth = Mathf.Abs(myCameraTransform.position.z) * Mathf.Tan(newHorizontalFOV/2);
		float newHalfHeight = Mathf.Abs(myCameraTransform.position.z) * Mathf.Tan(newFOVHorizontalRadHalf/2);
		
		if(newHalfWidth*2 < rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x)
		{
			
			// Negative when the top of the view goes above the top border object. That overshoot
			// is carried into the bottom check so that shifting down does not push the view past
			// the bottom. The bottom limit sits 1 unit below the bottom object.
			float diffTopLevelBorderToHalfHeight = topLevelBorderObject.transform.position.y - ( myCameraTransform.position.y + newHalfHeight );
			
			float diffTopLevelBorderToMaxOffsetTop = 0f;
			if(diffTopLevelBorderToHalfHeight < 0){
				diffTopLevelBorderToMaxOffsetTop = diffTopLevelBorderToHalfHeight;
			}
			
			float diffBottomOffsetToBottomLevelBorder = myCameraTransform.position.y - newHalfHeight + diffTopLevelBorderToMaxOffsetTop - (bottomLevelBorderObject.transform.position.y - 1f);
			if ( diffTopLevelBorderToHalfHeight < 0 && diffBottomOffsetToBottomLevelBorder >= 0){
				
				myCameraTransform.Translate(new Vector3(0,diffTopLevelBorderToHalfHeight,0));
				
			}else if (diffBottomOffsetToBottomLevelBorder < 0)
			{
				myCameraTransform.Translate(new Vector3(0,-diffBottomOffsetToBottomLevelBorder + diffTopLevelBorderToMaxOffsetTop,0));
			}
			
			// The left overshoot is handled first, and the right edge is checked only when the
			// left edge fits.
			if((myCameraTransform.position.x - newHalfWidth) - leftLevelBorderObject.transform.position.x < 0)
			{
				
				myCameraTransform.Translate(new Vector3(-((myCameraTransform.position.x - newHalfWidth) - leftLevelBorderObject.transform.position.x),0,0));
			}
			else if(rightLevelBorderObject.transform.position.x - (myCameraTransform.position.x + +newHalfWidth) < 0)
			{
				
				myCameraTransform.Translate(new Vector3(rightLevelBorderObject.transform.position.x - (myCameraTransform.position.x + newHalfWidth),0,0));
			}
		}
		else
		{
			// Solves width = 2*|z|*tan(h/2) for the vertical angle. For a level 20 wide, aspect
			// 1.778 and |z| 10, that gives 2*atan(0.5625), about 58.7 degrees.
			float newFOV = 2*Mathf.Atan( (rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x) * 0.5f / myCamera.aspect / Mathf.Abs(myCameraTransform.position.z) ) * Mathf.Rad2Deg;
			
			
			myCamera.fieldOfView = newFOV;
			
			// Stores the fitted value so the OnZoom toggle never zooms out further than the level
			// width allows.
			controllerZoomMaxFov = myCamera.fieldOfView;
		}
	}
	
	
	/// <summary>
	/// Static entry point for other code. It recomputes the limits and then pulls the camera back
	/// inside them, and it needs Awake to have set instance.
	/// </summary>
	public static void ApplyNewScreenBorders()
	{
		instance.SetNewScreenBorders();
		instance.AdjustCamNewScreenBorders();
	}
	
	/// <summary>
	/// Example: top object at y 10 and screen height 8 give topBorder 6. Bottom object at -10 gives
	/// -10+4-1 = -7.
	/// </summary>
	public void SetNewScreenBorders()
	{
		
		screenWidth = ScreenInfo.GetScreenWidth();
		screenHeight = ScreenInfo.GetScreenHeight();
		
		topBorder = topLevelBorderObject.transform.position.y - screenHeight*0.5f;
		bottomBorder = bottomLevelBorderObject.transform.position.y + screenHeight*0.5f -1.0f;
		leftBorder = leftLevelBorderObject.transform.position.x + screenWidth*0.5f;
		rightBorder = rightLevelBorderObject.transform.position.x - screenWidth*0.5f ;
	}
	
	public void AdjustCamNewScreenBorders()
	{
		// Horizontal clamp. The left limit wins if the two limits cross.
		if(transform.position.x < leftBorder)
		{
			transform.position = new Vector3(leftBorder,transform.position.y,transform.position.z);
		}
		else if(transform.position.x > rightBorder)
		{
			transform.position = new Vector3(rightBorder,transform.position.y,transform.position.z);
		}
		
		if(transform.position.y > topBorder)
		{
			// When bottomBorder is above topBorder the level is shorter than the screen, so the
			// top clamp is skipped and the camera keeps its height.
			bool tmpFlag = bottomBorder - topBorder > 0;
			

			if(!tmpFlag)
			{
				transform.position = new Vector3(transform.position.x,topBorder,transform.position.z);
			}
		}
		else if(transform.position.y < bottomBorder)
		{
			transform.position = new Vector3(transform.position.x,bottomBorder,transform.position.z);
		}
	}

	void OnEnable ()
	{	
		// In Unity, OnEnable runs after this object's Awake, so instance and the border objects
		// are already set here.
		ApplyNewScreenBorders();
	}
	
	void Awake ()
	{

		instance = this;

		myCamera = camera;
		myCameraTransform = transform;

		leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
		rightLevelBorderObject = GameObject.Find("RightLevelBorder");
		bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
		topLevelBorderObject = GameObject.Find("TopLevelBorder");

	
		
		// The ball is optional here, but TrackPlayer reads player without a null check.
		GameObject playerObject = GameObject.FindGameObjectWithTag("Ball");
	
		
		if(playerObject != null)
		{
			player = playerObject.transform;
		}

		// Restores the remembered zoom. If that view would be wider than this level, the field of
		// view is reduced to fit the width with the same formula used in HandleHorizontalZoom.
		if(camZoomBeforeLevelEnded != -1.0f)
		{
			myCamera.fieldOfView = camZoomBeforeLevelEnded;

			float newFOVHorizontalRad = myCamera.fieldOfView * Mathf.PI/180;
			float newHorizontalFOV = 2.0f*Mathf.Atan( Mathf.Tan(newFOVHorizontalRad * 0.5f) * myCamera.aspect );
			// Despite its name, this value is the full visible width, because it is multiplied by
			// 2.
			float newHalfWidth = Mathf.Abs(myCameraTransform.position.z) * Mathf.Tan(newHorizontalFOV * 0.5f) * 2.0f;
			float levelWidth = rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x;

			if(newHalfWidth > levelWidth)
			{
				myCamera.fieldOfView = 2 * Mathf.Atan((levelWidth) * 0.5f / myCamera.aspect / Mathf.Abs(myCameraTransform.position.z)) * Mathf.Rad2Deg;
			}
		}

		enemyOutIndicatorScript = GameObject.Find("EnemyOutIndicator").GetComponent<EnemyOutIndicator>();
		
		InitBorders();
			
		EnableScrolling();
	}
	
	/// <summary>
	/// Starts the camera at the bottom-left limit, just above bottomBorder. If ScreenInfo reports
	/// width 0, it returns early and leaves borders and position unchanged.
	/// </summary>
	void InitBorders()
	{
		screenWidth = ScreenInfo.GetScreenWidth();
		screenHeight = ScreenInfo.GetScreenHeight();
		
		if(screenWidth == 0)
		{
			return;
		}
		
		
		topBorder = topLevelBorderObject.transform.position.y - screenHeight*0.5f;
		bottomBorder = bottomLevelBorderObject.transform.position.y + screenHeight*0.5f - 1.0f;
		leftBorder = leftLevelBorderObject.transform.position.x + screenWidth*0.5f;
		rightBorder = rightLevelBorderObject.transform.position.x - screenWidth*0.5f;
		
		
		transform.position = new Vector3(leftBorder,bottomBorder+0.001f,transform.position.z);
	}

	void LateUpdate()
	{
		// Runs after all Update calls, so the stored value includes this frame's zoom changes.
		camZoomBeforeLevelEnded = myCamera.fieldOfView;
	}
	
	void Update () 
	{
		// Camera input and tracking only run during active play states. Game over, pause and main
		// menu freeze the camera.
		if(LevelController.instance != null && LevelController.CurrentState != LevelState.GAMEOVER  && LevelController.CurrentState != LevelState.PAUSE && LevelController.CurrentState != LevelState.MAINMENU)
		{							
			if(Input.touchCount < 2)
			{
				zoomInit = false;
			}

			if( Input.GetAxis("Mouse ScrollWheel") != 0 ) 
			{
				// Wheel input is turned into a field of view change of 70 degrees per axis unit,
				// with down meaning zoom out. Example: axis 0.1 at 60 degrees gives a target of
				// 53. At 45 degrees the result of 38 is clamped to 40.
				int delta = 70;
				var t = -Input.GetAxis("Mouse ScrollWheel");
				if( myCamera.fieldOfView + t*delta > MAX_ZOOM_FOV ) 
				{
					RequestControllerZoomTo(MAX_ZOOM_FOV,0.5f);
				}
				else if( myCamera.fieldOfView + t*delta < MIN_ZOOM_FOV )
				{
					RequestControllerZoomTo(MIN_ZOOM_FOV,0.5f);
				}
				else
				{
					RequestControllerZoomTo(myCamera.fieldOfView + t*delta,0.5f); 
				}
			}

			// A middle mouse click drops manual scrolling so the camera goes back to tracking the
			// ball.
			if(Input.GetMouseButtonDown(2))
			{
				ResetScrolling();	
				EnableScrolling();
			}
			
			// Stepped zoom runs before scrolling, so in the same frame Scrolling sees the new
			// field of view and borders.
			if(currentlyControllerZooming)
			{
				ExecuteControllerZoom();
			}

			if(!scrollingBlocked && !scrollingResetFlag)
			{
				Scrolling();
			}

			if(!currentlyScrolling)
			{
				TrackPlayer();
			}

			if(scrollingResetFlag)
			{
				if(InputController.instance.TouchUp(0))
				{
					scrollingResetFlag = false;
				}
			}

			// The off-screen indicator is only updated when exactly one enemy remains. With any
			// other count its last state is kept.
			if(LevelController.instance.enemies.Count == 1)
			{			
				GameObject offscreenEnemy = null;
				for(int i = 0; i < LevelController.instance.enemies.Count; i++)
				{
					if(LevelController.instance.enemies[i] != null)
					{
						// The enemy counts as off screen when it lies outside the visible
						// rectangle around the camera centre. The slack is 0.5 on each side and
						// 1.8 below, and there is none above.
						if(LevelController.instance.enemies[i].transform.position.x-0.5f > transform.position.x + screenWidth/2 ||
						   LevelController.instance.enemies[i].transform.position.x+0.5f < transform.position.x - screenWidth/2 ||
						   LevelController.instance.enemies[i].transform.position.y > transform.position.y + screenHeight/2 ||
						   LevelController.instance.enemies[i].transform.position.y+1.8f < transform.position.y - screenHeight/2)
						{
							offscreenEnemy = LevelController.instance.enemies[i].gameObject;
							break;
						}
					}
				}

				if(offscreenEnemy != null)
				{
					enemyOutIndicatorScript.Enable(offscreenEnemy.transform.position);
				}
				else
				{
					enemyOutIndicatorScript.Disable();
				}
			}
		}
	}

	/* Normal positive Scrolling
	 * 
	 */
	private void Scrolling()
	{
		// Manual control can be triggered by a touch outside mouse-relative mode, the right mouse
		// button in mouse-relative mode, non-zero scroll axes, or the left mouse button with left
		// control held. When none of these is active, the scroll timeout counts down.
		if(InputController.instance.Touching(0) && !InputController.CompareControlState(ControlState.MOUSE_RELATIVE) ||
		   Input.GetMouseButton(1) && InputController.CompareControlState(ControlState.MOUSE_RELATIVE) ||
		   InputController.GetScrollAxisX() != 0 || InputController.GetScrollAxisY() != 0 ||
		   (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0)) && (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftControl)))
		{
			// Axis scrolling moves by half the axis value, scaled by SoccerUtilities.iDT and 60,
			// per frame. It clamps each axis to the borders and sets no timeout, so tracking
			// resumes on the first frame without input.
			if(InputController.GetScrollAxisX() != 0 || InputController.GetScrollAxisY() != 0)
			{
				currentlyScrolling = true;
				scrollResetCounter = 0.0f;
				
				float deltaTranslationX = InputController.GetScrollAxisX()*0.5f*SoccerUtilities.iDT*60f;
				float deltaTranslationY = InputController.GetScrollAxisY()*0.5f*SoccerUtilities.iDT*60f;
				
				if(transform.position.x + deltaTranslationX < leftBorder)
				{
					transform.position = new Vector3(leftBorder,transform.position.y,transform.position.z);
				}
				else if(transform.position.x + deltaTranslationX > rightBorder)
				{
					transform.position = new Vector3(rightBorder,transform.position.y,transform.position.z);
				}
				else
				{
					transform.Translate(new Vector3(deltaTranslationX,0,0));
				}
				
				if(transform.position.y + deltaTranslationY > topBorder)
				{
					transform.position = new Vector3(transform.position.x,topBorder,transform.position.z);
				}
				else if(transform.position.y + deltaTranslationY < bottomBorder)
				{
					transform.position = new Vector3(transform.position.x,bottomBorder,transform.position.z);
				}
				else
				{
					transform.Translate(new Vector3(0,deltaTranslationY,0));
				}
			}
			else
			{
				// Touches that drive the on-screen analog pad must not pan or pinch the camera.
				if(LevelController.instance.HUDAnalogPadInst.isPressed)
				{
					return;
				}
				InterruptCurrentlyControllerZooming();
				
				currentlyScrolling = true;
				// After a drag ends, the camera stays where the player left it for 1.5 seconds
				// before tracking the ball again.
				scrollResetCounter = 1.5f;
				
				if(Input.touchCount < 2 && !Input.GetKeyDown(KeyCode.LeftControl) && !Input.GetKey(KeyCode.LeftControl))
				{
					if(!blockedByAnalogPad)
					{
						if(InputController.instance.Touching(0) || 
						   ((InputController.CompareControlState(ControlState.MOUSE_RELATIVE) && (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1)))))
						{
							
							if(InputController.instance.TouchPrevPosition(1) == InputController.instance.TouchPosition(0) && !InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
							{
								return;
							}
							
							Vector3 newScreenPosition = SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0));
							Vector3 oldScreenPosition;
							
							// On the frame the right button goes down, the previous position is
							// treated as the current one. This makes the offset zero, so the press
							// itself causes no jump.
							if(Input.GetMouseButtonDown(1) && InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
							{
								oldScreenPosition = newScreenPosition;
							}
							else
							{
								oldScreenPosition = SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPrevPosition(0));
							}

							float offsetX = 0.0f;
							float offsetY = 0.0f;
							
							// The drag offset is the world position before minus the position now,
							// so the scene follows the finger. Touch drags are scaled by
							// fieldOfView/40: at 80 degrees, a 1 unit finger move to the right
							// moves the camera 2 units left.
							if(!InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
							{
								offsetX = (oldScreenPosition.x - newScreenPosition.x) * myCamera.fieldOfView/40f;
								offsetY = (oldScreenPosition.y - newScreenPosition.y) * myCamera.fieldOfView/40f;
							}
							else
							{
								offsetX = oldScreenPosition.x - newScreenPosition.x;
								offsetY = oldScreenPosition.y - newScreenPosition.y;
							}
							
							// A step that would cross a limit snaps the camera to the limit on the
							// side the offset points to, and that axis then gets no further
							// movement.
							if(transform.position.x + offsetX < leftBorder || transform.position.x + offsetX > rightBorder)
							{
								if(offsetX > 0)
								{
									transform.position = new Vector3(rightBorder,transform.position.y,transform.position.z);
								}
								else
								{
									transform.position = new Vector3(leftBorder,transform.position.y,transform.position.z);
								}
								offsetX = 0;
							}
							
							if(transform.position.y + offsetY > topBorder || transform.position.y + offsetY < bottomBorder)
							{
								// Downward overshoot always snaps to bottomBorder. Upward
								// overshoot snaps to topBorder only when the limits have not
								// crossed.
								var tmpFlag = bottomBorder - topBorder > 0;
								if(offsetY < 0)
								{
									transform.position = new Vector3(transform.position.x,bottomBorder,transform.position.z);
								}
								else if(!tmpFlag)
								{
									transform.position = new Vector3(transform.position.x,topBorder,transform.position.z);
								}
								offsetY = 0;
							}
							
							transform.Translate(new Vector3(offsetX,offsetY,0));
						}
					}
				}
				else if(Input.touchCount > 1 && Input.touchCount < 3 || InputController.touchCount >= 1 &&  (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftControl)))
				{				
					if(!blockedByAnalogPad)
					{
						InterruptCurrentlyControllerZooming();
						
						currentlyZooming = true;
						
						Vector3 firstPos,secondPos;
						
						// In the Windows editor the second pinch point is the screen origin, so a
						// single touch with left control acts as a pinch. A new baseline is taken
						// when the touch or control key goes down.
						if(Application.platform == RuntimePlatform.WindowsEditor)
						{
							firstPos = new Vector2(InputController.instance.TouchPosition(0).x/Screen.width,InputController.instance.TouchPosition(0).y/Screen.height);
							secondPos = new Vector3(0,0,0);	
							
							if(InputController.instance.TouchDown(0) || Input.GetKeyDown(KeyCode.LeftControl))
							{
								zoomStartDistance = Vector3.Distance(firstPos , secondPos);
								zoomStartCamFOV = myCamera.fieldOfView;
								zoomStartCamPosition = myCameraTransform.position;
								zoomTargetPosition = SoccerUtilities.ScreenToWorldPoint2D((InputController.instance.TouchPosition(0)) + (new Vector3(0,0,0) - InputController.instance.TouchPosition(0))*0.5f);
								return;
							}
						}
						else
						{
							firstPos = new Vector2(InputController.instance.TouchPosition(0).x/Screen.width,InputController.instance.TouchPosition(0).y/Screen.height);
							secondPos = new Vector2(InputController.instance.TouchPosition(1).x/Screen.width,InputController.instance.TouchPosition(1).y/Screen.height);
							
							if(!zoomInit)
							{
								zoomStartDistance = Vector3.Distance(firstPos , secondPos);
								zoomStartCamFOV = myCamera.fieldOfView;
								zoomStartCamPosition = myCameraTransform.position;
								// The zoom target is the world point under the midpoint between
								// the two fingers.
								zoomTargetPosition = SoccerUtilities.ScreenToWorldPoint2D((InputController.instance.TouchPosition(0)) + (InputController.instance.TouchPosition(1) - InputController.instance.TouchPosition(0))*0.5f);
								zoomInit = true;
								return;
							}
						}
						
						float zoomDistance = Vector3.Distance(firstPos , secondPos);
						// Spreading the fingers reduces the field of view. Example: starting at 60
						// degrees, a distance change from 0.5 to 0.6 gives 60-7 = 53.
						float newCamFov = zoomStartCamFOV + (zoomStartDistance - zoomDistance)*70.0f;
						
						// The change in finger distance is also used as the Lerp fraction for
						// moving toward the pinch midpoint. A change of 0.1 moves the camera 10%
						// of the way from its start position.
						float t = Mathf.Abs(zoomDistance - zoomStartDistance);
						
						// At a zoom limit, the baseline is reset to the current fingers and the
						// clamped field of view, so reversing the pinch responds at once with no
						// dead zone.
						if( newCamFov < MIN_ZOOM_FOV )
						{
							newCamFov = MIN_ZOOM_FOV;
							
							zoomStartDistance = Vector3.Distance(firstPos , secondPos);
							zoomStartCamFOV = newCamFov ;
							zoomStartCamPosition = myCameraTransform.position;
						}
						else if( newCamFov > MAX_ZOOM_FOV)
						{
							newCamFov = MAX_ZOOM_FOV;
							zoomStartDistance = Vector3.Distance(firstPos , secondPos);
							zoomStartCamFOV = newCamFov ;
							zoomStartCamPosition = myCameraTransform.position;
						}
						else
						{
							transform.position = new Vector3(Mathf.Lerp(zoomStartCamPosition.x,zoomTargetPosition.x,t),Mathf.Clamp(Mathf.Lerp(zoomStartCamPosition.y,zoomTargetPosition.y,t),bottomBorder,topBorder),transform.position.z);
						}
						
						float newFOVHorizontalRad = newCamFov * Mathf.PI/180;
						float newHorizontalFOV = 2*Mathf.Atan( Mathf.Tan(newFOVHorizontalRad / 2) * myCamera.aspect );
						float newFOVHorizontalRadHalf = newCamFov * Mathf.PI/180;
						float newHalfWidth = Mathf.Abs(myCameraTransform.position.z) * Mathf.Tan(newHorizontalFOV/2);
						float newHalfHeight = Mathf.Abs(myCameraTransform.position.z) * Mathf.Tan(newFOVHorizontalRadHalf/2);
						
						// Same edge correction as in HandleHorizontalZoom, applied to the new
						// field of view before it is assigned.
						if(newHalfWidth*2 < rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x)
						{
							float diffTopLevelBorderToHalfHeight = topLevelBorderObject.transform.position.y - ( myCameraTransform.position.y + newHalfHeight );
							
							float diffTopLevelBorderToMaxOffsetTop = 0f;
							if(diffTopLevelBorderToHalfHeight < 0){
								diffTopLevelBorderToMaxOffsetTop = diffTopLevelBorderToHalfHeight;
							}
							
							float diffBottomOffsetToBottomLevelBorder = myCameraTransform.position.y - newHalfHeight + diffTopLevelBorderToMaxOffsetTop - (bottomLevelBorderObject.transform.position.y - 1f);
							if ( diffTopLevelBorderToHalfHeight < 0 && diffBottomOffsetToBottomLevelBorder >= 0){
								
								myCameraTransform.Translate(new Vector3(0,diffTopLevelBorderToHalfHeight,0));
								
							}else if (diffBottomOffsetToBottomLevelBorder < 0)
							{
								myCameraTransform.Translate(new Vector3(0,-diffBottomOffsetToBottomLevelBorder + diffTopLevelBorderToMaxOffsetTop,0));
							}
							
							float diffBetweenLeftBorderToEdge = myCameraTransform.position.x - newHalfWidth - leftLevelBorderObject.transform.position.x;
							
							if(diffBetweenLeftBorderToEdge < 0)
							{
								myCameraTransform.Translate(new Vector3(-diffBetweenLeftBorderToEdge,0,0));
							}
							else
							{
								diffBetweenLeftBorderToEdge = rightLevelBorderObject.transform.position.x - ( myCameraTransform.position.x + newHalfWidth);
								if(diffBetweenLeftBorderToEdge < 0)
								{
									myCameraTransform.Translate(new Vector3(diffBetweenLeftBorderToEdge,0,0));
								}
							}
						}
						else
						{
							// The level is narrower than the view, so the field of view is fitted
							// to the level width. The camera is centred horizontally on the level
							// and its height is clamped between the borders recalculated for the
							// current ScreenInfo height.
							float newFOV = 2*Mathf.Atan( (rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x) * 0.5f / myCamera.aspect / Mathf.Abs(myCameraTransform.position.z) ) * Mathf.Rad2Deg;
							
							
							newCamFov = newFOV;
							myCamera.fieldOfView = newCamFov;
							
							float offsets = ScreenInfo.GetScreenHeight();
							float x = transform.position.x;
							
							if(leftLevelBorderObject.transform.position.x + (rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x)*0.5f != transform.position.x) 
							{
								x =  leftLevelBorderObject.transform.position.x + (rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x)*0.5f;
							}
							
							float newY = Mathf.Clamp(myCameraTransform.position.y,bottomLevelBorderObject.transform.position.y + offsets*0.5f-1,topLevelBorderObject.transform.position.y - offsets*0.5f);
							
							// If the screen is at least as tall as the level, the camera is pinned
							// to the bottom-based height instead of clamped.
							if(offsets >= topLevelBorderObject.transform.position.y - bottomLevelBorderObject.transform.position.y)
							{
								newY = bottomLevelBorderObject.transform.position.y + offsets*0.5f  - 1;
							}
							
							myCameraTransform.position = new Vector3(x,newY,myCameraTransform.position.z);
							
							// Resets the baseline so further pinching starts from the fitted field
							// of view.
							zoomStartDistance = Vector3.Distance(firstPos , secondPos);
							zoomStartCamFOV = newCamFov;
						
						}
						myCamera.fieldOfView = newCamFov;
						
						// Refreshes the limits from ScreenInfo after the field of view changes.
						SetNewScreenBorders();
					}
				}
			}
		}
		else if(currentlyScrolling)
		{
			// Touch input counts the timeout down. In mouse-relative mode manual control ends on
			// the first frame without input.
			if(!InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
			{
				scrollResetCounter -= Time.deltaTime;
			}
			else
			{
				scrollResetCounter = 0;
			}
			
			if(scrollResetCounter <= 0.0f)
			{
				currentlyScrolling = false;
				currentlyZooming = false;
			}
		}
	}
	
	void OnDrawGizmos()
	{
	}

	/* Player Tracking
	 * 
	 */
	private void TrackPlayer()
	{
		// Each axis follows only when the ball is more than its margin away. The target is clamped
		// to the borders. Example: camera x 0, ball x 5, xSmooth 8 and a 0.016 s frame give x =
		// 0.64.
		float x = transform.position.x;
		float y = transform.position.y;

		if(Mathf.Abs(transform.position.x - player.position.x) > xMargin)
		{
			x = Mathf.Lerp(transform.position.x, Mathf.Clamp(player.position.x,leftBorder,rightBorder), xSmooth * Time.deltaTime);
		}
		if(Mathf.Abs(transform.position.y - player.position.y) > yMargin)
		{
			y = Mathf.Lerp(transform.position.y, Mathf.Clamp(player.position.y,bottomBorder,topBorder), ySmooth * Time.deltaTime);
		}
		
		x = scrollPositionX(x);
		y = scrollPositionY(y);
		transform.position = new Vector3(x, y, transform.position.z);
	}
	
	/// <summary>
	/// Pulls the tracked x further toward one border, with a Lerp fraction of xSmooth*0.85 times
	/// SoccerUtilities.DT(). It is a pass-through when xOffset is zero.
	/// </summary>
	private float scrollPositionX(float targetX){
		
		float maxX = targetX;
		if(xOffset < 0){
			maxX = leftBorder;
		}else if(xOffset > 0){
			maxX = rightBorder;
		}else{
			return targetX;
		}
		
		return Mathf.Lerp(targetX, maxX, xSmooth * 0.85f * SoccerUtilities.DT() );
	}

	/// <summary>
	/// Vertical version of scrollPositionX, driven by the sign of yOffset and ySmooth.
	/// </summary>
	private float scrollPositionY(float targetY){
		
		float maxY = targetY;
		if(yOffset < 0){
			maxY = bottomBorder;
		}else if(yOffset > 0){
			maxY = topBorder;
		}else{
			return targetY;
		}
		return Mathf.Lerp(targetY, maxY, ySmooth * 0.85f * SoccerUtilities.DT() );
	}

	public void DisableScrolling()
	{
		scrollingBlocked = true;
	}
	
	/// <summary>
	/// Also ends manual scrolling and its timeout, so tracking resumes on the next Update.
	/// </summary>
	public void EnableScrolling()
	{
		scrollingBlocked = false;
		scrollResetCounter = 0.0f;
		currentlyScrolling = false;
	}
	
	/// <summary>
	/// Unlike EnableScrolling, this sets scrollingResetFlag, which holds off Scrolling until touch
	/// 0 is released or a stepped zoom finishes.
	/// </summary>
	public void ResetScrolling()
	{
		scrollingResetFlag = true;
		scrollResetCounter = 0.0f;
		currentlyScrolling = false;
	}
	
	/// <summary>
	/// Starts a manual control period of the given number of seconds. Tracking is suspended until
	/// it counts down in Scrolling.
	/// </summary>
	public void SetScrollingResetCounter(float scrollResetTime)
	{
		scrollResetCounter = scrollResetTime;
		currentlyScrolling = true;
	}
	
	public void SetCurrentlyScrolling(bool _value)
	{
		currentlyScrolling = _value;
	}

	public float GetScrollingResetCounter()
	{
		return scrollResetCounter;
	}
	
	public bool GetCurrentlyScrolling()
	{
		return currentlyScrolling;
	}
	
	public bool GetCurrentlyZooming()
	{
		return currentlyZooming;
	}
}
