/*
 * Gives a swipe-selection item a string id, set in the inspector and read through GetItemId.
 */
using UnityEngine;

public class SwipeSelectionItem : MonoBehaviour
{
	[SerializeField]
	private string itemId;

	public string GetItemId()
	{
		return itemId;
	}
}
