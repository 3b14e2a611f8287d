using UnityEngine;

/**
  * Requests analytics permission from GameController after a scene begins.
  */
public class RequestAnalyticsPermissionOnSceneStart : MonoBehaviour
{
    /// <summary>
    /// Seconds between scene Start and the permission request; editable in the inspector.
    /// </summary>
    [SerializeField]
    private float delay = 0.5f; //time in seconds

    void Start()
    {
        // Invoke RequestAnalyticsPermission after the delay
        Invoke("RequestAnalyticsPermission", delay);
    }

    private void RequestAnalyticsPermission()
    {
        GameController.instance.RequestAnalyticsPermission();
    }
}
