using UnityEngine;

public class SpinnerDisplayLoading : MonoBehaviour
{
	private static SpinnerDisplayLoading instance;

	public void Init()
	{
		instance = this;
		gameObject.SetActive(false);
		// a purchase's answer ends the waiting that the shop buttons start
		GameController.BillingOnPurchaseSuccess += () => SetSpinnerEnabled(false);
		GameController.BillingOnPurchaseFailure += () => SetSpinnerEnabled(false);
	}

	public static void SetSpinnerEnabled(bool enabled)
	{
		instance.gameObject.SetActive(enabled);
	}
}
