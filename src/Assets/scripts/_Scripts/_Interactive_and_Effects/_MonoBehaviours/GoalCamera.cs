/*
 * Plays the goal sequence on the waypoint camera. StartGoalCamera hides the listed objects and the
 * HUD, finds the object tagged "Goal", and queues two views of it at zoom 50 and then 65. Once the
 * queue is empty, control passes to the overview camera.
 */
using UnityEngine;

public class GoalCamera : WaypointCamera
{
	Transform goalTransform;

	[SerializeField]
	GameObject[] objectsToDisable;

	
	
	void Init()
	{
		goalTransform = GameObject.FindGameObjectWithTag("Goal").transform;

		yBorderOffset = 2.000f;

		ResetValues();
	}
	
	public void StartGoalCamera()
	{
		// Empty slots in the array are skipped, so destroyed or unassigned entries cause no error.
		for (int i = 0; i < objectsToDisable.Length; i++) 
		{
			if (objectsToDisable [i]) 
			{
				objectsToDisable [i].SetActive (false);
			}
		}
		HUDPanel.SetVisible(false, true);

		Init ();
		
		animationInProgress = true;
		
		CameraInfo goalInfo = new CameraInfo(goalTransform.position, 50.000f, 0.000f, 4.000f, 1.000f, 1.000f, true);
		CameraInfo endGoalInfo = new CameraInfo(goalTransform.position, 65.000f, 0.000f, 0.000f, 0.000f, 1.000f, false);

		cameraQueue.Enqueue(goalInfo);
		cameraQueue.Enqueue(endGoalInfo);

		UpdateSlowMotion();
	}
	
	protected override void CameraUpdate()
	{
		base.CameraUpdate();
		
		// This check runs after the base update, so the hand-off happens on the frame the last
		// queued view is consumed.
		if(cameraQueue.Count == 0)
		{
			CameraController.instance.SwitchCameraType(CameraController.CameraType.OVERVIEW);
		}
	}
}
