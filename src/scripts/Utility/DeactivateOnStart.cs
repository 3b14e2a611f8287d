/*
 * Switches its own GameObject off in Start, after Awake has already run on that object's
 * components.
 */
using UnityEngine;

public class DeactivateOnStart : MonoBehaviour
{
	void Start() 
	{
		gameObject.SetActive(false);
	}
}
