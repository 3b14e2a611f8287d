using UnityEngine;

public class SpinnerDisplayLoading : MonoBehaviour
{
	private static SpinnerDisplayLoading instance;

	public void Init()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public static void SetSpinnerEnabled(bool enabled)
	{
		instance.gameObject.SetActive(enabled);
	}
}
