/*
 * Base camera behaviour that plays a queue of waypoints. Each CameraInfo gives a target position,
 * a field-of-view zoom, a z rotation, a wobble amplitude, and how long to move and then stay.
 * Update eases from the start values captured by ResetValues toward the head entry over moveTime,
 * clamps the position inside the level's four border objects, and dequeues the entry once moveTime
 * plus stayTime has passed. When the queue empties, it calls EndAction. Playback runs only while
 * animationInProgress is set and the level is not paused. CameraUpdate is a virtual hook that runs
 * first in every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public abstract class WaypointCamera : ICameraBehaviour
{
    protected class CameraInfo
    {
        public CameraInfo(Vector3 targetPosition, float targetZoom, float targetRotation, float targetRotationAmplitude, float stayTime, float moveTime, bool useSlowmotion)
        {
            this.targetPosition = targetPosition;
            this.targetZoom = targetZoom;
            this.targetRotation = targetRotation;
            this.targetRotationAmplitude = targetRotationAmplitude;
            this.stayTime = stayTime;
            this.moveTime = moveTime;
            this.useSlowmotion = useSlowmotion;
        }
        public CameraInfo() { }
        public Vector3 targetPosition { get; set; }
        public float targetZoom { get; set; }
        public float targetRotation { get; set; }
        public float targetRotationAmplitude { get; set; }
        public float stayTime { get; set; }
        public float moveTime { get; set; }
        public bool useSlowmotion { get; set; }
    }


    [SerializeField]
    protected Vector3 cameraOffset = Vector3.zero;

    protected Vector3 startPosition;
    protected Vector3 targetPosition;
    protected float startZoom;
    protected float targetZoom;
    protected float startRotation;
    protected float rotationAmplitude;
    protected float timer;
    protected float rotationTimer;
    protected float startFOV;
    protected Vector3 startPos;
    protected GameObject leftLevelBorderObject;
    protected GameObject rightLevelBorderObject;
    protected GameObject topLevelBorderObject;
    protected GameObject bottomLevelBorderObject;

    protected NormalCamera normalCam;

    protected bool animationInProgress = false;
    protected Queue<CameraInfo> cameraQueue = new Queue<CameraInfo>();
    /// <summary>
    /// This lowers the bottom clamp, so the camera can go 1 unit further down than the border alone
    /// allows.
    /// </summary>
    protected float yBorderOffset = 1f;


    protected void Awake()
    {
        leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
        rightLevelBorderObject = GameObject.Find("RightLevelBorder");
        topLevelBorderObject = GameObject.Find("TopLevelBorder");
        bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
        normalCam = Camera.main.GetComponent<NormalCamera>();
    }

    protected void Update()
    {
        CameraUpdate();
        if (!animationInProgress)
        {
            return;
        }
        if (cameraQueue.Count == 0)
        {
            return;
        }
        if (LevelController.instance.CompareCurrentState(LevelState.PAUSE))
        {
            return;
        }

        // Start values are captured again before the next entry, so each leg eases from wherever
        // the previous one ended.
        if (timer >= cameraQueue.Peek().stayTime + cameraQueue.Peek().moveTime)
        {
            timer = 0;
            ResetValues();
            cameraQueue.Dequeue();

            UpdateSlowMotion();
        }
        // This is checked again after the dequeue, so EndAction fires on the same frame the last
        // entry finishes.
        if (cameraQueue.Count == 0)
        {
            EndAction();
            return;
        }
        timer += SoccerUtilities.DT();
        rotationTimer += SoccerUtilities.DT();
 
        float currentRotation;
        // Progress is timer over moveTime, clamped to 0..1, so the camera holds at the target
        // during the stay time.
        currentRotation = smooth(startRotation, cameraQueue.Peek().targetRotation, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));

        // The amplitude moves toward its target at rate 3 per time unit, independent of moveTime.
        rotationAmplitude = Mathf.Lerp(rotationAmplitude, cameraQueue.Peek().targetRotationAmplitude, SoccerUtilities.DT() * 3f);

        // The wobble is a sine of rotationTimer at 3 radians per time unit, added on top of the
        // eased rotation.
        transform.rotation = Quaternion.Euler(0f, 0f, currentRotation + Mathf.Sin(rotationTimer * 3f) * rotationAmplitude);
        targetPosition = cameraQueue.Peek().targetPosition;
        targetPosition += cameraOffset;
        camera.fieldOfView = smooth(startZoom, cameraQueue.Peek().targetZoom, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));

        float xScreenWidthBorder = ScreenInfo.GetScreenWidth();
        float yScreenHeightBorder = ScreenInfo.GetScreenHeight();

        // Borders are moved inward by half a screen, so the view's edge stops at the border rather
        // than its center. For example, with the left border at x 0 and a screen width of 20, the
        // center stops at 10. The right limit gets 10 extra units.
        float topBorderY = topLevelBorderObject.transform.position.y - (yScreenHeightBorder * 0.5f);
        float bottomBorderY = bottomLevelBorderObject.transform.position.y + (yScreenHeightBorder * 0.5f) - yBorderOffset;
        //Clamp x movement to move with ball as deep as possible within stage
        float leftBorderX = leftLevelBorderObject.transform.position.x + (xScreenWidthBorder * 0.5f);
        float rightBorderX = rightLevelBorderObject.transform.position.x - (xScreenWidthBorder * 0.5f) + 10f;

        targetPosition.x = Mathf.Clamp(targetPosition.x, leftBorderX, rightBorderX);
        targetPosition.y = Mathf.Clamp(targetPosition.y, bottomBorderY, topBorderY);


        Vector3 tempPos = Vector3.zero;

        tempPos.x = smooth(startPosition.x, targetPosition.x, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
        tempPos.y = smooth(startPosition.y, targetPosition.y, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
        // z is fixed at -10, whatever the waypoint's z is.
        tempPos.z = -10f;

        // x is clamped again after easing, because the start position itself may lie outside the x
        // limits.
        tempPos.x = Mathf.Clamp(tempPos.x, leftBorderX, rightBorderX);

        transform.position = tempPos;
    }
    protected virtual void EndAction()
    {

    }

    protected virtual void CameraUpdate(){}

    /// <summary>
    /// This is a cosine ease in and out with weight (1 - cos(pi t))/2. t of 0, 0.5 and 1 give 0,
    /// 0.5 and 1, with slow motion near both ends.
    /// </summary>
    protected float smooth(float from, float to, float t)
    {
        return Mathf.Lerp(from, to, (1 - 0.5f * (Mathf.Cos(t * Mathf.PI) + 1)));
    }

    protected void ResetValues()
    {
        rotationTimer = 0;

        startPosition = transform.position;
        startZoom = Camera.main.fieldOfView;
        startRotation = transform.localEulerAngles.z;

        // Euler z is read back in the range 0..360. Values above 180 are mapped to negative, so
        // 350 becomes -10 and easing toward targets near 0 takes the short way.
        if (startRotation > 180)
        {
            startRotation -= 360;
        }
    }
    protected void UpdateSlowMotion()
    {

    }
}
