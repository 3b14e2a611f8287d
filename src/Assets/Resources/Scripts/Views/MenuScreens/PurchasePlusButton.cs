/*
 * Plus button that opens the coin shop popup scrolled to item 1, either from a click or from the
 * gamepad Y button. SetButtonBuyingActive shows or hides the button and its ButtonA gamepad hint.
 * It runs the one-time setup first if Start has not happened yet.
 */
using UnityEngine;

public class PurchasePlusButton : ButtonBase
{
	private NormalCamera cameraScript;

	private SpriteRenderer spriteRendererGamepadButton;

	private bool inited;

	public bool isButtonClickable
	{
		get;
		set;
	}

	protected override void OnButtonStart()
	{
		// inited makes the setup run once, whether Start or SetButtonBuyingActive calls it first.
		if (!this.inited)
		{
			this.inited = true;
			base.scaleSpeed = 0f;
			this.isButtonClickable = true;
			this.cameraScript = UnityEngine.Camera.main.GetComponent<NormalCamera>();
			this.spriteRendererGamepadButton = base.transform.FindChild("ButtonA").GetComponent<SpriteRenderer>();
		}
	}

	protected override void OnButtonUpdate()
	{
		if (InputController.GamepadYButton)
		{
			this.OnMouseUpAsButton();
		}
	}

	public void SetButtonBuyingActive(bool state)
	{
		if (!this.inited)
		{
			this.OnButtonStart();
		}
		base.renderer.enabled = state;
		this.spriteRendererGamepadButton.enabled = state;
	}

	protected override void OnButtonUp()
	{
		GameController.SetScrollToItemCoinShop(1);
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.COINSHOP, true);
	}
}
