using UnityEngine;

/**
 *  A camera behaviour that moves the camera from left to right (usually in the background)
 */
public class PanCamera : ICameraBehaviour
{
    //! the constant speed at which will be moved
    [SerializeField]
    private float moveSpeed = 1f;

    //! Slow down factor when camera is near its target position.
    [SerializeField]
    private float moveSmoothness = 1f;

    //! the camera's target position (target = intermediate between current position and its move target)
    private Vector3 targetPosition = Vector3.zero;

    //! indictes whether the camera should move to the left (true) or to the right (false)
    private bool moveLeft = true;

    private float timer;

    private GameObject leftLevelBorderObject, rightLevelBorderObject, bottomLevelBorderObject;

    protected void Awake()
    {
        leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
        rightLevelBorderObject = GameObject.Find("RightLevelBorder");
        bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
    }

    private void  Start()
    {
        // use the cameras position as initial target
        targetPosition = transform.position;
    }
    
    private void  Update()
    {
        timer += SoccerUtilities.DT();

        // Move Camera
        float screenWidth = ScreenInfo.GetScreenWidth();
        float screenHeight = ScreenInfo.GetScreenHeight();

        // calculate the allowed movement range
        float cameraBottomBoundary = bottomLevelBorderObject.transform.position.y + screenHeight * 0.5f - 10;
        // The camera centre stays half a screen width inside each border. Example: left border at
        // x 0 and screen width 20 give a leftmost centre of 10.
        float cameraLeftBoundary = leftLevelBorderObject.transform.position.x + screenWidth * 0.5f;
        float cameraRightBoundary = rightLevelBorderObject.transform.position.x - screenWidth * 0.5f + 5;

        float forward;

        // Direction flips only after the target has reached a boundary. The overshoot from that
        // frame is pulled back by the clamp below.
        if (moveLeft)
        {
            forward = -1;

            // if the camera is at its allowed left position, change the direction
            if (targetPosition.x <= cameraLeftBoundary)
            {
                moveLeft = false;
            }
        }
        else
        {
            forward = 1;

            // if the camera is at its allowed right position, change the direction
            if (targetPosition.x >= cameraRightBoundary)
            {
                moveLeft = true;
            }
        }
        // move the target position steadily towards the direction, the camera should go
        targetPosition += new Vector3(forward * moveSpeed * SoccerUtilities.DT(), 0);

        // constrain the target position to the allowed movement range
        targetPosition.x = Mathf.Clamp(targetPosition.x, cameraLeftBoundary, cameraRightBoundary);
        // y stays within a band 8 units tall, starting at the bottom boundary.
        targetPosition.y = Mathf.Clamp(targetPosition.y, cameraBottomBoundary, cameraBottomBoundary + 8 + 0);

        // calc the result position, which is between the camera's current position and its target position
        // this includes the smoothness aspect
        Vector3 resultPosition = Vector3.zero;
        // Each frame covers the fraction DT*moveSmoothness of the remaining gap. Example: DT 0.02
        // and smoothness 1 close 2% of the gap. Mathf.Lerp clamps values above 1, so the camera
        // then snaps to the target.
        resultPosition.x = Mathf.Lerp( transform.position.x, targetPosition.x, SoccerUtilities.DT() * moveSmoothness);
        resultPosition.y = Mathf.Lerp( transform.position.y, targetPosition.y, SoccerUtilities.DT() * moveSmoothness);
        // z is forced to -10 whatever the camera started at.
        resultPosition.z = -10;

        // set the camera to its result position
        transform.position = resultPosition;
    }
}
