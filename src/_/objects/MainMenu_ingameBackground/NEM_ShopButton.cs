/*
 * Button that loads its selected and normal sprites at start and, on release, opens the coin shop
 * scrolled to item 1.
 */
using UnityEngine;

public class NEM_ShopButton : ButtonBase
{
	
	protected override void OnButtonStart(){
		base.OnButtonStart();
		selectedIcon = SpriteLoader.GetSprite ("button_elements", "screens_icon_cart_sel");
		selectedBackground = SpriteLoader.GetSprite ("button_elements", "screens_button_start_sel");
		normalBackground = SpriteLoader.GetSprite ("button_elements", "screens_button_start_unsel");
	}
	
	protected override void OnButtonUp ()
	{
		GameController.SetScrollToItemCoinShop(1);
		MenuControllerParent.currentMenuController.CloseLastPopup(true);
		MenuControllerParent.currentMenuController.ShowPopup (MenuControllerParent.MenuPopup.COINSHOP);
	}
	
	/// <summary>
	/// Empty override: base OnButtonUpdate is not called, so ButtonBase's work for this hook does
	/// not run.
	/// </summary>
	protected override void OnButtonUpdate ()
	{
	
	}
}
