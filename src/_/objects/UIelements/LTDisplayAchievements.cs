/*
 * Whenever enabled, writes the unlocked achievement count into the inherited textBox.
 */
using UnityEngine;

public class LTDisplayAchievements : AbstractLTDisplay {
	// Use this for initialization
	protected void OnEnable () {
		textBox.Text = GameController.instance.GetUnlockedAchievementsCount().ToString();
	}
	
}
