/*
 * Runs the level intro on the waypoint camera. It holds on the goal at zoom 50 for 0.75 s, widens
 * to 65 over 1 s, then travels to the left level border. The travel time grows with the goal's x
 * position. The final zoom reuses the zoom stored when the last level ended, capped so the level
 * width still fits. A skip replaces the queue with a single half-second move to that same end
 * view. The normal camera takes over when the sequence ends.
 */
using UnityEngine;

public class IntroCamera : WaypointCamera
{
	bool skippingEnabled;
	bool skipped;
	
	Transform goalTransform;
	CameraController cameraSelector;
	
	float maxZoomThisLevel;
	
	void Init()
	{
		goalTransform = GameObject.FindGameObjectWithTag("Goal").transform;
		
		ResetValues();
		
		skippingEnabled = true;
		skipped = false;
		
		cameraSelector = CameraController.instance;
		
		float xLen = rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x;
		
		// Vertical field of view at which half the level width fits horizontally. For example,
		// width 20, aspect 2 and camera z -10 give tan(half) = 10/2/10 = 0.5, so the value is
		// 2·atan(0.5) ≈ 53.1°.
		maxZoomThisLevel = 2.000f * Mathf.Atan((xLen * 0.500f) / (camera.aspect) / Mathf.Abs(camera.transform.position.z)) * Mathf.Rad2Deg;
	}
	
	public void StartGoalCamera()
	{
		Init ();
		
		animationInProgress = true;
		
		CameraInfo startInfo = new CameraInfo();
		startInfo.targetPosition = goalTransform.position;
		startInfo.targetZoom = 50.000f;
		startInfo.targetRotation = 0.000f;
		startInfo.stayTime = 0.750f;
		startInfo.moveTime = 0.000f;
		startInfo.targetRotationAmplitude = 0.000f;
		startInfo.useSlowmotion = false;

		cameraQueue.Enqueue(startInfo);
		
		CameraInfo goalInfo = new CameraInfo();
		goalInfo.targetPosition = goalTransform.position;
		goalInfo.targetZoom = 65.000f;
		goalInfo.targetRotation = 0.000f;
		goalInfo.stayTime = 0.000f;
		goalInfo.moveTime = 1.000f;
		goalInfo.targetRotationAmplitude = 0.000f;
		goalInfo.useSlowmotion = false;

		cameraQueue.Enqueue(goalInfo);
		
		CameraInfo endOfLevelInfo = new CameraInfo();
		// Only x is taken from the border; y and z are zero.
		endOfLevelInfo.targetPosition = Vector3.right * leftLevelBorderObject.transform.position.x;
		endOfLevelInfo.targetZoom = CheckZoomValue();
		endOfLevelInfo.targetRotation = 0.000f;
		endOfLevelInfo.stayTime = 0.000f;
		// Four seconds per 20 units of goal x, so a goal at x = 40 gives 8 seconds.
		endOfLevelInfo.moveTime = 4.000f * (goalTransform.position.x / 20.000f);
		endOfLevelInfo.targetRotationAmplitude = 0.000f;
		endOfLevelInfo.useSlowmotion = false;
		
		cameraQueue.Enqueue(endOfLevelInfo);
		
		UpdateSlowMotion();
	}
	
	protected override void CameraUpdate()
	{
		// Runs at most once per Init, since skipped stays true until Init resets it. The timer is
		// zeroed so the new view starts from the beginning.
		if(!skipped && skippingEnabled)
		{
			cameraQueue.Clear();
			
			timer = 0.000f;
			
			ResetValues();
	
			CameraInfo skipInfo = new CameraInfo();
			skipInfo.targetPosition = Vector3.right * leftLevelBorderObject.transform.position.x;
			skipInfo.targetZoom = CheckZoomValue();
			skipInfo.targetRotation = 0.000f;
			skipInfo.stayTime = 0.000f;
			skipInfo.moveTime = 0.500f;
			skipInfo.targetRotationAmplitude = 0.000f;
			skipInfo.useSlowmotion = false;

			cameraQueue.Enqueue(skipInfo);

			skipped = true;
		}
	}
	
	/// <summary>
	/// A stored zoom of -1 stands for no value and gives 65. Any other value is capped at
	/// maxZoomThisLevel.
	/// </summary>
	float CheckZoomValue()
	{
		if(NormalCamera.camZoomBeforeLevelEnded == -1.000f)
		{
			return 65.000f;
		}
		
		else if(NormalCamera.camZoomBeforeLevelEnded > maxZoomThisLevel)
		{
			return maxZoomThisLevel;
		}
		
		else
		{
			return NormalCamera.camZoomBeforeLevelEnded;
		}
	}
	
	protected override void EndAction ()
	{		
		cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);
	}
	
	public void EnableSkipping()
	{
		skippingEnabled = true;
	}
	
	public void DisableSkipping()
	{
		skippingEnabled = false;
	}
}
