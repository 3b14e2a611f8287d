/*
 * Debug button that, when released, calls GameController.UnlockLevel with true for every pairing
 * of a first argument from 1 to 10 with a second argument from 0 to 10.
 */
using UnityEngine;


public class DebugUnlockAllLevelButton : ButtonBase {
	protected override void OnButtonUp(){
		// c runs from 0 to 10 inclusive, so each of the ten first-argument values gets 11 calls,
		// 110 calls in total.
		for(int c = 0; c <= 10; c++) {
			GameController.instance.UnlockLevel(1, c, true);
			GameController.instance.UnlockLevel(2, c, true);
			GameController.instance.UnlockLevel(3, c, true);
			GameController.instance.UnlockLevel(4, c, true);
			GameController.instance.UnlockLevel(5, c, true);
			GameController.instance.UnlockLevel(6, c, true);
			GameController.instance.UnlockLevel(7, c, true);
			GameController.instance.UnlockLevel(8, c, true);
			GameController.instance.UnlockLevel(9, c, true);
			GameController.instance.UnlockLevel(10, c, true);
		}
	}
}
