using UnityEngine;

public sealed class LTDisplayCoins : AbstractLTDisplay {
	// Use this for initialization
	protected void OnEnable () {
		// Refreshed on every enable, so the coin total is current each time it is shown.
		textBox.Text = GameController.instance.PlayerCoins.ToString();
	}
	
}
