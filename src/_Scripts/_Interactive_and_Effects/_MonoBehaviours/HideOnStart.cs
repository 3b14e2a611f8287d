/*
 * Disables this object's renderer at start if it has one, leaving the object active.
 */
using UnityEngine;


public class HideOnStart : MonoBehaviour
{
	void Start()
	{
		if(renderer != null)
		{
			renderer.enabled = false;
		}
	}
}
