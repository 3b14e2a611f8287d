/*
 * Info button that opens the info dialog through DialogManager on release. Before the request it
 * blocks buttons, and outside the main menu it also stops time and disables game elements. It
 * decides whether it is in the main menu once, at start, by checking whether
 * MenuController.instance exists.
 */
using System;
using miberen;
using galrerel;
using UnityEngine;

public class ButtonOptionsInfo : ButtonBase
{
	public bool inMainMenu;

	private MenuController menuHolder;

	protected override void OnButtonAwake()
	{
		this.selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_info_sel", false);
		this.selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel", false);
		this.normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel", false);
	}

	protected override void OnButtonStart()
	{
		if (MenuController.instance != null)
		{
			this.inMainMenu = true;
		}
		else
		{
			this.inMainMenu = false;
		}
	}

	protected override void OnButtonUp()
	{
		// buttonsAllowed is static on ButtonBase, so every button sees this change.
		ButtonBase.buttonsAllowed = false;
		if (!this.inMainMenu)
		{
			GameController.StopTimeAndDisableElements();
		}
		else if (this.inMainMenu)
		{
			this.DeactivateButtons();
		}
		AbstractManager<DialogManager, DialogConnector, DialogManager.Delegate>.Instance.RequestDialog(DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "MyInfoDialog");
	}

	private void DeactivateButtons()
	{
		ButtonBase.buttonsAllowed = false;
	}
}
