using UnityEngine;

public class VSPopup : MonoBehaviour {

	// leaves the popup for the match; the ball selection calls it once a ball is chosen
	public void Skip(){
		gameObject.SetActive(false);
		IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.NONE);
	}
}
