/*
 * Singleton that owns the camera's ICameraBehaviour components and starts the intro camera. Other
 * code changes mode through SwitchCameraType, which leaves exactly one behaviour enabled, and
 * fetches behaviours with GetCameraBehaviour. Update turns the gamepad zoom button into
 * RequestZoom, which only the normal camera honours. Behaviours are reached by CameraType index,
 * so the component order on the object must match the enum order.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public static CameraController instance;

    public enum CameraType
    {
        NORMAL,
        GOAL,
        REFEREE,
        HEAVY,
        INTRO,
        OVERVIEW
    }

    private ICameraBehaviour[] cameraBehaviours;

    void Awake()
    {
        // A second controller removes only its own component and keeps the first registered
        // instance.
        if (instance == null)
            instance = this;
        else
        {
            Destroy(this);
            return;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Components come back in attachment order, and the index lookups assume that order
        // matches CameraType, so INTRO must be the fifth behaviour.
        cameraBehaviours = GetComponents<ICameraBehaviour>();

        cameraBehaviours[(int)CameraType.INTRO].enabled = true; // Start with Intro Cam

        var introCam = FindCameraBehaviour<IntroCamera>(cameraBehaviours);
        introCam.StartGoalCamera();
        
        
    }

    void Update()
    {
        if (IngameMenuController.instance != null)
        {
            // Zoom is ignored while the intro or pause menu is showing, and whenever no in-game
            // menu controller exists.
            if (InputController.GamepadZoomButton)
            {
                switch (IngameMenuController.currentIngameMenuState)
                {
                    case IngameMenuController.IngameMenuState.INTRO:
                    case IngameMenuController.IngameMenuState.PAUSE:
                        return;
                    default:
                        RequestZoom();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first behaviour of type T, or logs a warning and returns null when none is
    /// attached.
    /// </summary>
    private T FindCameraBehaviour<T>(ICameraBehaviour[] cameraBehaviours) where T : ICameraBehaviour
    {
        foreach (var cameraBehaviour in cameraBehaviours)
        {
            if (cameraBehaviour is T)
            {
                return (T)cameraBehaviour;
            }
        }

        DebugTORDALOR.LogWarning(string.Format("CameraBehaviour '{0}' was not found. " +
                                       "Please check if the desired behaviour is attached to the camera.", typeof(T)));
        return null;
    }

    /// <summary>
    /// Same lookup as FindCameraBehaviour but gives no warning on a miss, so callers must handle
    /// null.
    /// </summary>
    public T GetCameraBehaviour<T>() where T : ICameraBehaviour
    {
        foreach (var cameraBehaviour in cameraBehaviours)
        {
            if (cameraBehaviour is T)
            {
                return (T)cameraBehaviour;
            }
        }
        return null;
    }

    /// <summary>
    /// Disables every behaviour, then enables the one whose index equals the enum value; for
    /// example, REFEREE enables element 2.
    /// </summary>
    public void SwitchCameraType(CameraType cameraType)
    {
        for (int i = 0; i < cameraBehaviours.Length; ++i)
        {
            cameraBehaviours[i].enabled = false;
        }
        cameraBehaviours[(int)cameraType].enabled = true;
    }

    public void RequestZoom()
    {
        // Zoom is passed on only while the normal camera is the active mode.
        NormalCamera normalCamera = FindCameraBehaviour<NormalCamera>(cameraBehaviours);

        if (normalCamera.enabled)
            normalCamera.OnZoom();
        else
            DebugTORDALOR.Log("Normal cam is not enabled, no controller zoming allowed");
        
    }
}
