using UnityEngine;


/// <summary>
/// Scales this object to cover the camera view. If both flags are set, the normal camera wins
/// because it is looked up last.
/// </summary>
public class FillScreen : MonoBehaviour
{
	Camera cam;								// the camera

	[SerializeField]						// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	bool useNormalGUICam;					// do you want to use the GUI Camera?

	[SerializeField]						// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	bool useNormalCam;						// do you want to use the normal Camera?



	//Called at beginning
	void Start()
	{
		// if you want to use the gui camera
		if(useNormalGUICam)
		{
			// then get the cam from the gameobject with the name GUI Camera
			cam = GameObject.Find("GUI Camera").gameObject.camera;
		}

		// if you want to use the normal camera
		if(useNormalCam)
		{
			// then get the cam from the gameobject with the name Camera
			cam = GameObject.Find("Camera").gameObject.camera;
		}

		// if camera is still null...
		if(cam == null)
		{
			// get the main camera
			cam = Camera.main;
		}
	}

	
	//called at the end of each frame
	void LateUpdate()
	{
		// Runs the lookup again if the camera was destroyed or never found.
		if(!cam)
		{
			Start();
		}

		// calculate the distance of this gameobject to the camera
		float distance = cam.farClipPlane - 1.000f;

		// This is half the view height at the far distance, which equals the full view height at
		// half that distance, where the object is placed; for example, a FOV of 60 at 999 gives
		// about 577.
		float height = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.500f) * distance;

		// if you want to use the normal camera
		if(useNormalCam)
		{
			// set the postion of the object to the middle of the screen
			transform.position = cam.transform.position + cam.transform.forward * distance * 0.500f;
		}

		// set the scale to height and width
		transform.localScale = new Vector3(height * cam.aspect, height, 1.000f);
	}
}
