using UnityEngine;

/// <summary>
/// This component should just be used in a gameObject, to postion it to
/// a specific position in screen space. 
/// </summary>
public class PositioningPlayerInMenu : MonoBehaviour
{
    /// <summary>
    /// Same as Positioning, but listens to OnResizePlayersInMenu, and a resize moves the object
    /// only horizontally.
    /// </summary>
    public void Start()
    {

        // Removing before adding keeps one subscription even when SetPosition calls Start again.
        GameController.OnResizePlayersInMenu -= RepositionOnResChange;
        GameController.OnResizePlayersInMenu += RepositionOnResChange;

        if (!inited)
        {
            inited = true;
            if (useNGUICamera)
                cam = GameObject.Find("NGUICamera").gameObject.camera;

            // The GUI Camera, only when IngameMenuController.instance exists, wins over the
            // NGUICamera. Camera.main is the fallback.
            if (useNormalGUICamera)
                if (IngameMenuController.instance != null)
                    cam = GameObject.Find("GUI Camera").gameObject.camera;


            if (cam == null)
                cam = Camera.main; //end resort
            SetPosition();

        }
    }

    private void LateUpdate()
    {
        if (positioningInUpdate)
            SetPosition();
    }

    /// <summary>
    /// For setting the PositionFactor out of other scripts.
    /// </summary>
    /// <param name="x">the x factor</param>
    /// <param name="y">the y factor</param>    
    public void SetPositionFactors(float x, float y)
    {
        PositionFactor.x = x;
        PositionFactor.y = y;
        SetPosition();
    }

    /// <summary>
    /// Returns the two PositionFactor
    /// </summary>
    /// <returns></returns>
    public Vector2 GetPositionFactors()
    {
        return PositionFactor;
    }

    /// <summary>
    /// Does the effective positioning of the object.
    /// </summary>
    private void SetPosition()
    {
        // A lost camera clears inited so Start looks it up again.
        if (cam == null)
        {
            inited = false;
            Start();
        }

        OnlyPosition();
    }

    /// <summary>
    /// Called directly from the event handler on a Screen size change.
    /// Important not to reposition any objects, if a handling from the specific
    /// game. Because they will move all over the screen.
    /// </summary>
    private void RepositionOnResChange()
    {
        // On a resize only x follows the viewport, so a y set elsewhere survives.
        // LateUpdate-driven and excluded objects are left alone.
        if (!positioningInUpdate && !excludeFromRepositioning)
            OnlyPositionX();
    }

    private void OnlyPosition()
    {
        if (cam != null)
        {
            // Depth -cam.z projects onto the z = 0 plane. Unlike Positioning, the position is
            // written even when unchanged.
            newPosition.x = cam.ViewportToWorldPoint(new Vector3(PositionFactor.x, 0, -cam.transform.position.z)).x;
            newPosition.y = cam.ViewportToWorldPoint(new Vector3(0, PositionFactor.y, -cam.transform.position.z)).y;
            newPosition.z = transform.position.z;
            transform.position = newPosition;
        }
    }

    private void OnlyPositionX()
    {
        if (cam != null)
        {
            newPosition.x = cam.ViewportToWorldPoint(new Vector3(PositionFactor.x, 0, -cam.transform.position.z)).x;
            // Current y and z are kept, so only the horizontal anchor is reapplied.
            newPosition.y = transform.position.y;
            newPosition.z = transform.position.z;
            transform.position = newPosition;
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes from the static event so it holds no destroyed component.
        GameController.OnResizePlayersInMenu -= RepositionOnResChange;
    }

    /// <summary>
    /// A variable that needs to be set by the designer. If the component's
    /// gameObject needs to be repositioned at the in GameController fired
    /// OnResizeEvent.
    /// </summary>
    [SerializeField]
    bool excludeFromRepositioning = false;

    /// <summary>
    /// Defines if the positioning is done in the LateUpdate() function.
    /// Should be used for elements of the inGameGuiCamera or cameards.
    /// </summary>
    [SerializeField]
    bool positioningInUpdate = false;

    /// <summary>
    /// If the position will be calculated on a perspective camera.
    /// </summary>
    [SerializeField]
    bool usePerpectiveCamera = false;

    /// <summary>
    /// If the normal menuCorresponding Gui Camera should be used as reference.
    /// </summary>
    [SerializeField]
    bool useNormalGUICamera = false;

    /// <summary>
    /// If the NGUI camera should be used as reference.
    /// </summary>
    [SerializeField]
    bool useNGUICamera = false;

    /// <summary>
    /// The camera used as reference for the positioning.
    /// </summary>
    Camera cam;

    /// <summary>
    /// Because sometimes this script is added in editor mode and the camera
    /// is not assigned, the camera is initysed in Start().
    /// </summary>
    bool inited = false;

    /// <summary>
    /// How the position of the gameObject will be calculated.
    /// E.g. (0,0) for lowerleft corner,(1,0) for lowerright, (0.5,0.5) for center.
    /// </summary>
    [SerializeField]
    Vector2 PositionFactor = new Vector2(0f, 1f);

    /// <summary>
    /// Holds the calculated needed position for the gameObject.
    /// </summary>
    Vector3 newPosition = Vector2.zero;
}
