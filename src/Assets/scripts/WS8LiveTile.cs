/*
 * When UpdateTile is called, it destroys this object's parent GameObject.
 */
using UnityEngine;
public class WS8LiveTile : MonoBehaviour
{
	void UpdateTile(byte[] liveTile_medium, byte[] liveTile_wide)
	{
		Destroy(transform.parent.gameObject);
	}
}
