using UnityEngine;

//! Put this script onto any RigidBody2D to enable invisible objects to sleep
public class Rigidbody2DSleeping : MonoBehaviour
{
    private void Start()
    {
        //! Set a few variables to make sure that thing are sleeping will still behave well.
        if (rigidbody2D != null)
        { 
            // The body starts asleep and stays so until woken, for example when it becomes
            // visible.
            rigidbody2D.sleepMode = RigidbodySleepMode2D.StartAsleep;
        }

    }
    /// <summary>
    /// Visibility counts any camera rendering the object, including the editor scene view.
    /// </summary>
    void OnBecameInvisible()
    {
        if (rigidbody2D != null)
        {
             rigidbody2D.Sleep();
        }
    }

    void OnBecameVisible()
    {
        if (rigidbody2D != null)
        {

             rigidbody2D.WakeUp();
        }
    }
}
