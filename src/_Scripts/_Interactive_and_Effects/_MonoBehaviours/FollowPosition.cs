using UnityEngine;


/// <summary>
/// Copies the target's x and/or y plus offsets every frame and keeps its own z; LateUpdate sees the
/// target after it has moved this frame.
/// </summary>
public class FollowPosition : MonoBehaviour
{
	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	GameObject targetGameObject;		// the target we want to follow

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	float offsetX;						// the offset in x we want the playerbar to have

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	float offsetY;						// the offset in y we want the playerbar to have

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	bool transformX = true;				// use x position of target?

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	bool transformY = true;				// use y position of target?



	//called at the end of each frame
	void LateUpdate()
	{
		// if we want to change x and y
		if(transformX && transformY)
		{
			// set playbers transform to be the same as our target transform + our offsets
			transform.position = new Vector3(targetGameObject.transform.position.x + offsetX, targetGameObject.transform.position.y + offsetY, transform.position.z);
		}

		// if we only want to change x
		else if(transformX)
		{
			// set playbers transform to be the same as our target transform + our offset
			transform.position = new Vector3(targetGameObject.transform.position.x + offsetX, transform.position.y, transform.position.z);
		}

		// if we only want to change y
		else if(transformY)
		{
			// set playbers transform to be the same as our target transform + our offset
			transform.position = new Vector3(transform.position.x, targetGameObject.transform.position.y + offsetY, transform.position.z);
		}

		// if we don't want to change anything, tell the user
		else
		{
			// This message is logged every frame while both flags are off.
			DebugTORDALOR.Log("You are not Transforming anything and this is wasting Memory! Please Fix");
		}
	}
}
