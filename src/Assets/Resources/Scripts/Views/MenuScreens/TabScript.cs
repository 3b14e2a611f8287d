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
			GameObject gameObject = array[i];
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}
		}
		GameObject[] array2 = this.tabsToDeactivate;
		for (int j = 0; j < array2.Length; j++)
		{
			GameObject gameObject2 = array2[j];
			if (gameObject2.activeSelf)
			{
				gameObject2.SetActive(false);
			}
		}
	}
}
