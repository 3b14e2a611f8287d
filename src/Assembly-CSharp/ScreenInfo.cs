/*
 * Caches the main camera in a static field on Awake and after each level load. It turns viewport
 * corners into world coordinates to give the visible edges, size and centre. Viewport points are
 * projected at a distance of minus the camera's z, which lands on the plane z = 0 when the camera
 * faces along +z. All static members read the cached camera, so an instance must have run Awake in
 * the current scene before they are used.
 */
using UnityEngine;

public class ScreenInfo : MonoBehaviour
{
    private static Camera mainCam;
    private static Camera perspectiveCam;

    #region borders
    public static float cameraLeft
    {
        get
        {
            return mainCam.ViewportToWorldPoint(new Vector3(0f, 0f, -mainCam.transform.position.z)).x;
        }
    }

    public static float cameraRight
    {
        get
        {
            return mainCam.ViewportToWorldPoint(new Vector3(1f, 0f, -mainCam.transform.position.z)).x;
        }
    }

    public static float cameraBottom
    {
        get
        {
            return mainCam.ViewportToWorldPoint(new Vector3(0f, 0f, -mainCam.transform.position.z)).y;
        }
    }

    public static float cameraTop
    {
        get
        {
            return mainCam.ViewportToWorldPoint(new Vector3(0f, 1f, -mainCam.transform.position.z)).y;
        }
    }

    public static Vector2 cameraCenter
    {
        get
        {
            // Example: left -5, width 10, bottom -3 and height 6 give a centre of (0, 0).
            return new Vector2(cameraLeft + GetScreenWidth() / 2, cameraBottom + GetScreenHeight() / 2);
        }
    }
    #endregion

    void Awake()
    {
        InitCameras();
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnLevelWasLoaded()
    {
        // Refreshes the cache, since Camera.main can be a different object in the new scene.
        InitCameras();
    }

    void InitCameras()
    {
        mainCam = Camera.main;
    }

    public static Camera GetMainCamera()
    {
        return mainCam;
    }

    public static Camera GetGUICamera()
    {
        // Looks up the object tagged GUI Camera on every call instead of caching it.
        return GameObject.FindGameObjectWithTag("GUI Camera").camera;
    }

    public static float GetScreenWidth()
    {
        // Right edge minus left edge at the same depth, so the value changes when the camera zooms
        // or moves.
        return mainCam.ViewportToWorldPoint(new Vector3(1f, 0f, -mainCam.transform.position.z)).x
            - mainCam.ViewportToWorldPoint(new Vector3(0f, 0f, -mainCam.transform.position.z)).x;
    }

    public static float GetScreenHeight()
    {

        return mainCam.ViewportToWorldPoint(new Vector3(0f, 1f, -mainCam.transform.position.z)).y
            - mainCam.ViewportToWorldPoint(new Vector3(0f, 0f, -mainCam.transform.position.z)).y;
    }

    /**
     * @return zoom factor for current aspect ratio, 
     * usefull for scaling background textures */
    public static float ZoomFactor()
    {
        // Returns 1 when the main camera has no NormalCamera component.
        if (mainCam.GetComponent<NormalCamera>() != null)
        {
            return mainCam.GetComponent<NormalCamera>().GetZoomFactor();
        }
        else
        {
            return 1f;
        }
    }
}
