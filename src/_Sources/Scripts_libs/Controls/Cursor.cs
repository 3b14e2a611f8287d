/*
 * Persistent singleton that keeps a camera reference across scene loads, finding it again by name
 * after each load.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
	private bool show = false;
	public bool Show
	{
		get { return show; }
		set
		{
		}
	}

	public static Cursor Instance { get; private set; }
    
	private static Camera usedCamera = null;

	private SpriteRenderer cursorRenderer = null;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad( gameObject );
        usedCamera = FindTopCamera();
	}
    
    void OnLevelWasLoaded()
    {
        usedCamera = FindTopCamera();
    }

	void OnShow()
	{
	}

	void OnHide()
	{
	}

    /// <summary>
    /// Tries CameraMenu, then GUI Camera, then Camera; returns null if none exists or the object
    /// found has no Camera component.
    /// </summary>
    Camera FindTopCamera()
    {
        Camera cameraToUse = null;
        var c = GameObject.Find("CameraMenu");
        if (c == null) c = GameObject.Find("GUI Camera");
		if (c == null) c = GameObject.Find("Camera");
        if (c != null) cameraToUse = c.GetComponent<Camera>();
        return cameraToUse;
    }
};
