using UnityEngine;

public sealed class LTDisplayCups : AbstractLTDisplay {
	// Use this for initialization
	protected void OnEnable () {
		// Refreshed on every enable, so the cup total is current each time it is shown.
		textBox.Text = GameController.instance.GetAllCups().ToString();
	}
}
