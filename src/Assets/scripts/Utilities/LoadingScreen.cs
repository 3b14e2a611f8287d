/*
 * On Start, shows an interstitial if one is flagged as allowed, then loads the scene that
 * GameController names as next.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		if (InterstitialController.interstitialCanBeShownInNextLoadingScreen)
		{
			InterstitialController.ShowInterstitial();
		}
		Application.LoadLevel(GameController.instance.GetNextScene());
	}
}
