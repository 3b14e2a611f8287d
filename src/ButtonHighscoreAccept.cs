/*
 * Highscore accept button that keeps ButtonClosePopup2's hide-and-close behaviour unchanged.
 */
using UnityEngine;

public class ButtonHighscoreAccept : ButtonClosePopup2 {

	protected override void OnButtonUp ()
	{
		base.OnButtonUp();
	}
}
