using UnityEngine;

/**
 * Rotates the attached GameObject over its own axis (index: local).
 * The rotation points are cut at 90-step. E.g. if the object should
 * rotate for +100 Deg it rotates first and stops and afterwards for
 * additional +10 Deg. This behaviour can be switched by setting the
 * variable deltaRotation to <-180 / >180 or <-90 / >90 or any other
 * multiple of 180.
 */
public class RotateInterval : MonoBehaviour
{
    //! degs how far the object should rotate in 1 step
    [SerializeField]
    private int deltaRotation = 90;

    //! rotation speed of the object
    [SerializeField]
    [Range(1f, 20f)]
    private float rotationSpeed = 1f;

    //! time how long the object should stay at the angle it reached after 1 step
    [SerializeField]
    private float stayTime = 1f; // time, how long the object should stop at its target rotation

    //! internal timer for 1 ongoing step
    private float platformTimer = 0f;

    //! the object's target rotation
    private float targetPlatformRotation = 0f;

    //! the object's rotation on a step's start
    private Quaternion oldRotation;

    //! variable to keep track on how far the current larger-then-90-step has ongone
    private int currentPartRotation = 0;

    //! determinator how many part-rotations the object should have performed when reached it's target angle
    private int timesOperator = 0;

    private void Start()
    {
        oldRotation = transform.rotation;
        targetPlatformRotation = transform.rotation.eulerAngles.z;
        currentPartRotation = 0;

        /**
         * Calculate the determinator to how many parts the rotaion
         * should be partinioned. A rotation of > 180 deg results in
         * being divided, so there will be a stop at all times the
         * object's reached a multiple of 90 angle.
         */
        timesOperator = Mathf.Abs(deltaRotation) / 180 + 1;
    }

    private void Update()
    {
        platformTimer += Time.deltaTime;

        // We've reached our target angle, so wait for a second.
        if (platformTimer >= stayTime + 1 / rotationSpeed)
        {
            platformTimer = 0f;
            targetPlatformRotation += deltaRotation;
            // The rotation captured here is the base every lerp of the next cycle starts from.
            oldRotation = transform.rotation;

            // clamp values to [ -360; 360]
            if (targetPlatformRotation >= 360)
            {
                targetPlatformRotation -= 360;
            }
            else if (targetPlatformRotation <= -360)
            {
                targetPlatformRotation += 360;
            }

            // reset the currentPartRotation-variable which keeps track on how far the current larger-then-90-step has ongone
            if (deltaRotation >= 180 || deltaRotation <= -180)
            {
                // The part counter matters only for split rotations of 180 degrees or more.
                currentPartRotation = 0;
            }
            
        }
        // Rotation cycle beginning. Calculate rotation
        else if (platformTimer <= 1 / rotationSpeed)
        {
            Vector3 target = new Vector3(0f, 0f, targetPlatformRotation);

            // if the rotation should be smaller or equal to 180 deg don't pause it
            if (deltaRotation < 180 && deltaRotation > -180)
            {
                // Quaternion.Lerp takes the shorter way between the two rotations.
                transform.rotation = Quaternion.Lerp(oldRotation, Quaternion.Euler(target), platformTimer / (1 / rotationSpeed));
            }
            // pause the rotation from >90 step to next
            else
            {
                if (currentPartRotation <= timesOperator)
                {
                    // Part k runs from base + k*part to base + (k+1)*part. t is multiplied by
                    // timesOperator so one part fits its share of the move time; Lerp clamps t
                    // above 1.
                    transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, 0f, oldRotation.eulerAngles.z + deltaRotation / (timesOperator) * currentPartRotation),
                    Quaternion.Euler(0f, 0f, oldRotation.eulerAngles.z + deltaRotation / (timesOperator) * (currentPartRotation + 1)),
                    (platformTimer / (1 / rotationSpeed)) * (timesOperator));

                    // start the next step if the number steps fits the determinator
                    if (platformTimer > (1 / rotationSpeed) / (timesOperator) * (currentPartRotation + 1))
                    {
                        currentPartRotation++;
                        platformTimer = 0;
                    }
                }
            }
        }
        else if (platformTimer > 1 / rotationSpeed)
        {
            //check if rotation is set to the target properly:
            Vector3 target = new Vector3(0f, 0f, targetPlatformRotation);
            // Snaps exactly onto the target, removing leftovers from lerping and from integer
            // division of deltaRotation.
            if (transform.rotation != Quaternion.Euler(target))
            {
                transform.rotation = Quaternion.Euler(target);
            }
        }
    }
}
