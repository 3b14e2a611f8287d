/*
 * Play button. In the team selection state it sets MenuForwardButtonPressed. In any other state it
 * clicks the JerseyShopButton of the item selected in ScrollSelectionJersey. Each frame it turns
 * its own click sound on only during team selection.
 */
using System;
using UnityEngine;

public class ButtonTeamSelectionPlay : ButtonBase
{
	protected override void OnButtonAwake()
	{
		base.OnButtonAwake();
	}

	protected override void OnButtonUp()
	{
		if (MenuController.instance.currentMenuState == MenuController.MenuState.TEAMSELECTION)
		{
			MenuController.MenuForwardButtonPressed = true;
		}
		else
		{
			UnityEngine.Object.FindObjectOfType<ScrollSelectionJersey>().selectedItem.GetComponentInChildren<JerseyShopButton>().OnButtonClick();
		}
	}

	protected override void OnButtonUpdate()
	{
		if (MenuController.instance.currentMenuState == MenuController.MenuState.TEAMSELECTION)
		{
			this.playSound = true;
		}
		else
		{
			this.playSound = false;
		}
	}
}
