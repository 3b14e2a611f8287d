/*
 * Records the player's analytics choice, marks the question as asked, saves the game and closes
 * the most recent popup.
 */
using UnityEngine;

public class AnalyticsPopup : PopupBase2 {
	protected override void Start(){
		base.Start();
		GameController.InstLivetile();
	}
	public void OnDialogButtonPress(bool enableAnalytics){
		GameController.instance.SetAnalyticsEnabled(enableAnalytics);
		GameController.instance.SetAnalyticsAsked(true);
		GameController.instance.WriteSaveGame();
		MenuControllerParent.currentMenuController.CloseLastPopup(true);
	}
}
