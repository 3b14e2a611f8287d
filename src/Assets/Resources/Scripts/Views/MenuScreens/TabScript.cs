/*
 * On click, activates every object in tabsToActivate, then deactivates every object in
 * tabsToDeactivate.
 */
using UnityEngine;

public class TabScript : MonoBehaviour
{
	[SerializeField]
	private GameObject[] tabsToActivate;

	[SerializeField]
	private GameObject[] tabsToDeactivate;

	private void OnMouseUpAsButton()
	{
		GameObject[] array = this.tabsToActivate;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject tab = array[i];
			if (!tab.activeSelf)
			{
				tab.SetActive(true);
			}
		}
		// Deactivation runs second, so an object listed in both arrays ends up inactive.
		GameObject[] array2 = this.tabsToDeactivate;
		for (int j = 0; j < array2.Length; j++)
		{
			GameObject tab = array2[j];
			if (tab.activeSelf)
			{
				tab.SetActive(false);
			}
		}
	}
}
