/*
 * Shows a heavy enemy briefly, then returns the camera. StartHeavyCamera pauses shooting and the
 * game timer and records the zoom to go back to. It then queues a half-second move to the enemy at
 * zoom 50, followed by that return view. EndAction runs twice. The first time it re-queues the
 * return view. The second time it switches back to the normal camera and restores its scrolling
 * state.
 */
using UnityEngine;

public class HeavyCamera : WaypointCamera
{
	private bool camOnOriginalCamPosition;
	private CameraController cameraSelector;
	private CameraInfo prevCamValues;
	private bool wasScrolling;
	
	/// <summary>
	/// Inits some values
	/// </summary>
	void Init()
	{
		cameraSelector = GetComponent<CameraController>();
		startFOV = Camera.main.fieldOfView;
		startPos = Camera.main.transform.position;
		camOnOriginalCamPosition = false;
		wasScrolling = false;

		// Scrolling counts only when the reset counter is exactly 1.5, the value EndAction writes
		// back later.
		if (normalCam.GetCurrentlyScrolling () &&
		    normalCam.GetScrollingResetCounter () == 1.5f) 
		{
			wasScrolling = true;
		}
	}
	
	/// <summary>
	/// Starts the heavy camera for a heavyUP
	/// </summary>
	public void StartHeavyCamera(EnemyHeavy _heavy)
	{
		Init ();
		LevelController.instance.SetShootAllowed (false);
		LevelInformation.instance.stopedGameTime = true;

		animationInProgress = true;

		ResetValues ();
		Init ();

		animationInProgress = true;

		ResetValues ();
		prevCamValues = new CameraInfo ();
		
		prevCamValues.targetPosition = _heavy.transform.position;

		// If a controller zoom is in progress, its target zoom is used for the return view and the
		// zoom is interrupted, so the return does not land on a half-finished zoom.
		if (normalCam.GetCurrentlyControllerZooming) 
		{
			prevCamValues.targetZoom = normalCam.GetControllerTargetZoom;
			normalCam.InterruptCurrentlyControllerZooming();
		}
		else
		{
			prevCamValues.targetZoom = Camera.main.fieldOfView;
		}

		prevCamValues.targetRotation = transform.rotation.eulerAngles.z;
		prevCamValues.moveTime = 0.500f;
		prevCamValues.stayTime = 0.000f;
		prevCamValues.targetRotationAmplitude = 0.000f;
		prevCamValues.useSlowmotion = false;
		
		CameraInfo heavyInfo = new CameraInfo(_heavy.transform.position, 50.000f, 0.000f, 0.000f, 0.500f, 0.500f, false);
		
		cameraQueue.Enqueue (heavyInfo);
		cameraQueue.Enqueue (prevCamValues);
	}
	
	protected override void EndAction ()
	{
		LevelController.instance.SetShootAllowed (true);
		LevelInformation.instance.stopedGameTime = false;

		// Re-queueing sets the flag first, so the next EndAction takes the else branch and ends
		// the sequence.
		if(!camOnOriginalCamPosition)
		{
			camOnOriginalCamPosition = true;
			if(!wasScrolling)
			{
				// Without scrolling, the return view aims at wherever the camera is now rather
				// than at the enemy.
				prevCamValues.targetPosition = transform.position;
			}
			cameraQueue.Enqueue(prevCamValues);
		}
		else
		{
			cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);

			if(wasScrolling)
			{
				normalCam.SetScrollingResetCounter(1.5f);
			}

			normalCam.SetNewScreenBorders();
		}
	}
}
