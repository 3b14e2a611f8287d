using UnityEngine;

/**
 * Simple component for letting the parent GameObject Rotate around
 * its parent or 360 degress around itself.
 */
public class Rotate : MonoBehaviour
{
    //! How fast the GameObject should rotate (higher means faster).
    public float speed;

    //! Maximum value of the swivel around it's own z-Axis.
    public float amplitude;

    //! enable to rotate parent-GameObject 360 degrees instead of swaying it around it's z-Axis periodically.
    public bool rotate360;

    //! enable to make the script work time scale independently
    [SerializeField]
    private bool timeScaleIndependent;

    void Update()
    {
        if (!timeScaleIndependent)
        {
            if (rotate360)
            {
                // speed is in degrees per second.
                transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
            }
            else
            {
                // The rotation rate follows sin of time since level load, so the angle sways back
                // and forth. The peak rate is amplitude*speed degrees per second.
                transform.Rotate(new Vector3(0, 0, Mathf.Sin(Time.timeSinceLevelLoad) * amplitude * Time.deltaTime * speed));
            }
        }
        else
        {
            if (rotate360)
            {
                transform.Rotate(new Vector3(0, 0, SoccerUtilities.iDT * speed));
            }
            else
            {
                transform.Rotate(new Vector3(0, 0, Mathf.Sin(Time.timeSinceLevelLoad)  * amplitude * SoccerUtilities.iDT * speed));
            }
        }
    }
}
