/*
 * On release, checks whether the player's saved coins plus the coins collected in the current
 * level cover the extra-time price, then runs one of two actions assigned in the inspector.
 */
using UnityEngine;

public class ButtonExtraTimeGetIt : ButtonBase {
	[SerializeField] EventDelegate enoughCoinsAction;
	[SerializeField] EventDelegate notEnoughCoinsAction;

	protected override void OnButtonUp(){
		// Example: 60 saved coins plus 40 level coins make 100, which meets COST_EXTRATIME, so the
		// enough-coins action runs.
		if (GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel() >= ExtraTimeController.COST_EXTRATIME){
			enoughCoinsAction.Execute();
		}else{
			notEnoughCoinsAction.Execute();
		}	
	}
}
