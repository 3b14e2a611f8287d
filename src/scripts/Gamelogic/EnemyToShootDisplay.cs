/*
 * Shows how many enemies are left to kill, as required kills minus the current kill count, in a
 * child CCText named EnemyDisplayNumber. Update rewrites the text only when the required count or
 * the kill counter changes. It deactivates the whole display once the level reaches the GOAL
 * state.
 */
using UnityEngine;

public class EnemyToShootDisplay : MonoBehaviour {
	
	CCText currentEnemyDisplayNumber;
	int requiredKillNumber;
	int lastEnemyNumber;

	void Awake () {
		currentEnemyDisplayNumber = transform.FindChild("EnemyDisplayNumber").GetComponent<CCText>();
	}
	
	void Start () {
		UpdateKilledEnemyNumber();
	}

	void Update () {
		if (LevelController.CurrentState == LevelState.GOAL) {
			// Deactivating stops Update, so the display stays hidden until something else
			// activates it again.
			gameObject.SetActive(false);
		}
		if (requiredKillNumber != LevelController.instance.GetRequiredKills()) {
			requiredKillNumber = LevelController.instance.GetRequiredKills();
			UpdateKilledEnemyNumber();
		}
		if (lastEnemyNumber != LevelController.instance.GetKillCounter()) {
			UpdateKilledEnemyNumber();
		}
	}

	void UpdateKilledEnemyNumber () {
		if (currentEnemyDisplayNumber.enabled == true) {
			// Example: 5 required and 2 killed shows 3. While the text component is disabled, the
			// text is left unchanged but the counter snapshot below is still taken.
			currentEnemyDisplayNumber.Text = (requiredKillNumber - LevelController.instance.GetKillCounter()).ToString();
		}
		
		lastEnemyNumber = LevelController.instance.GetKillCounter();
	}
}
