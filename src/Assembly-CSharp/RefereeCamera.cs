/*
 * Plays a scripted camera sequence on the referee. StartRefereeCamera blocks shooting and stops
 * game time, saves the current zoom and rotation, and queues two waypoints: a zoom onto the
 * referee and a move back to the start view. EndAction overrides the base class and re-enables
 * shooting and game time. Its first call queues the saved view, and a later call hands control
 * back to the normal camera. CancelCameraMovement replaces whatever is queued with a move to the
 * ball that uses the saved view.
 */
using UnityEngine;

public class RefereeCamera : WaypointCamera {

    /// <summary>
    /// Starts false and becomes true once EndAction has queued the saved view. It decides whether
    /// the next EndAction queues that view or switches back to the normal camera.
    /// </summary>
    private bool camOnOriginalCamPosition = false;

    private CameraController cameraSelector;    
    /// <summary>
    /// Camera state captured before the sequence and replayed as its final waypoint.
    /// </summary>
    private CameraInfo prevCamValues = new CameraInfo();


    public RefereeCamera()
        : base()
    {
    }

    /// <summary>
    /// Runs at each start, so startPos and startFOV hold the main camera's state at that moment;
    /// the move-back waypoint uses them.
    /// </summary>
    private void Init() 
    {
        cameraSelector = GetComponent<CameraController>();

        yBorderOffset = 1f;
        startPos = Camera.main.transform.position;
        startFOV = Camera.main.fieldOfView;
    }

    public void StartRefereeCamera(Referee _referee, PlayerController _player)
    {
        Init();
        LevelController.instance.SetShootAllowed(false);
        LevelInformation.instance.stopedGameTime = true;

        animationInProgress = true;
        camOnOriginalCamPosition = false;

        ResetValues();

        // EndAction replaces this position with the camera's current position before queueing the
        // saved view.
        prevCamValues.targetPosition = _referee.transform.position;
        // If the normal camera is mid-zoom, its target zoom is saved and the zoom is stopped. The
        // restore then returns to where that zoom was heading, not to a half-finished field of
        // view.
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
        prevCamValues.moveTime = 1f;
        prevCamValues.stayTime = 0f;
        prevCamValues.targetRotationAmplitude = 0;
        prevCamValues.useSlowmotion = false;

        // First waypoint: a one-second move to the referee at field of view 50, held for two
        // seconds.
        CameraInfo playerCam = new CameraInfo();
        playerCam.targetPosition = _referee.transform.position;
        playerCam.targetZoom = 50;
        playerCam.targetRotation = 0f;
        playerCam.stayTime = 2f;
        playerCam.moveTime = 1f;
        playerCam.targetRotationAmplitude = 0f;
        playerCam.useSlowmotion = false;
        cameraQueue.Enqueue(playerCam);

        // Second waypoint: a 0.8-second move back to the position and field of view captured in
        // Init, with no hold.
        CameraInfo ballMoveBackCam = new CameraInfo();
        ballMoveBackCam.targetPosition = startPos;
        ballMoveBackCam.targetZoom = startFOV;
        ballMoveBackCam.targetRotation = 0;
        ballMoveBackCam.stayTime = 0f;
        ballMoveBackCam.moveTime = .8f;
        ballMoveBackCam.targetRotationAmplitude = 0;
        ballMoveBackCam.useSlowmotion = false;
        cameraQueue.Enqueue(ballMoveBackCam);

        UpdateSlowMotion();
    }

    /// <summary>
    /// Public entry point so other code can trigger EndAction, which is protected.
    /// </summary>
    public void StartEndAction()
    {
        EndAction();
    }


    protected override void EndAction()
    {
        LevelController.instance.SetShootAllowed(true);
        LevelInformation.instance.stopedGameTime = false;

        if (!camOnOriginalCamPosition)
        {
            camOnOriginalCamPosition = true;
            // The queued return uses the camera's current position with the earlier zoom and
            // rotation, over a one-second move.
            prevCamValues.targetPosition = transform.position;
            cameraQueue.Enqueue(prevCamValues);
        }
        else
        {
            // Second pass: switch back to the normal camera, refresh its screen borders and
            // re-enable scrolling.
            cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);

            normalCam.SetNewScreenBorders();

            normalCam.BlockScrolling(false);
            normalCam.currentlyScrolling = false;
        }
    }

    //called if the goal shoot animation point blank
    public void CancelCameraMovement()
    {
        // camOnOriginalCamPosition is left unchanged here, so the next EndAction still takes
        // whichever branch it would have taken.
        cameraQueue.Clear();
        prevCamValues.targetPosition = LevelController.instance.ball.transform.position;
        prevCamValues.moveTime = 0f;
        cameraQueue.Enqueue(prevCamValues);
    }
}
