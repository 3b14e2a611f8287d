/*
 * Horizontal coin shop list. It drops items that no longer apply (ads removed, GetLikedUsStatus
 * reward, disabled offerwall), restores a stored scroll position and turns taps or the enter
 * control into a purchase request, offerwall opening or free reward. Items are matched by the id
 * from SwipeSelectionItem, parsed as an int, against the keys of itemCostsDict. SetInstallation
 * removes items by looking up the key of a given label. Awake and OnEnable share awakeFirst, so
 * the initial scroll runs once when both fire on the same activation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollSelectionCoinShop : ScrollSelectionHorizontal 
{

	public CoinShopScript coinShop;
	public GameObject itemButton;
	public SwipeSelectionItem itemScript;
	private bool awakeFirst = false;
	/// <summary>
	/// Static, so all instances share it; while false the offerwall item is removed.
	/// </summary>
	private static bool offerwallEnable = true;
	/// <summary>
	/// Holds the first instance that awakes; later ones do not replace it.
	/// </summary>
	public static ScrollSelectionCoinShop instance { get; private set;}
	public static bool GetOfferWallStatus()
	{
		return offerwallEnable;
	}

	/// <summary>
	/// Maps item ids to labels; SetInstallation searches it by value to find the id to remove.
	/// </summary>
	private Dictionary<int,string> itemCostsDict = new Dictionary<int, string>()
	{
		{0,"500"},
		{1,"2700"},
		{2,"5000"},
		{3,"12500"},
		{4,"Remove Ads"},
		{5,"100"},
		{6,"offerwall"}
	};
	
	
	public Dictionary<int, string> GetItemCostsDict()
	{
		return itemCostsDict;
	}


	protected override void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

		// Removed before base.Awake, so the scroll limits are computed from the remaining items.
		if(GameController.instance.GetAdsAwayStatus())
		{
			SetInstallation("Remove Ads");
		}
		if(GameController.instance.GetLikedUsStatus)
		{
			SetInstallation("100");
		}
		base.Awake();

		if(!offerwallEnable)
		{
			SetInstallation("offerwall");
		}
		// Replaces any assigned coinShop with the one on the parent.
		coinShop = transform.parent.GetComponent<CoinShopScript>();
		GameController.OnAdsDisable += EliminateAdsShopItem;
		if(!awakeFirst)
		{
			DebugTORDALOR.Log("Scroll to Item on Awake");
			// A negative stored index falls back to the last item.
			if(GameController.GetScrollToItemCoinShop() >=0 )ScrollToItem(GameController.GetScrollToItemCoinShop(), true);
			else ScrollToItem(selectionItems.Count - 1, true);
			awakeFirst = true;
		}
	}

	/// <summary>
	/// Repeats the removals, since the statuses may change while the object is disabled.
	/// </summary>
	void OnEnable()
	{
			if(GameController.instance.GetAdsAwayStatus())
			{
				SetInstallation("Remove Ads");
			}
			if(GameController.instance.GetLikedUsStatus)
			{
				SetInstallation("100");
			}
			
			if(!offerwallEnable)
			{
				SetInstallation("offerwall");
			}
			if(!awakeFirst)
			{
				DebugTORDALOR.Log("Scroll to Item on Enable");
				if(GameController.GetScrollToItemCoinShop() >=0 )ScrollToItem(GameController.GetScrollToItemCoinShop(), true);
				else ScrollToItem(selectionItems.Count - 1, true);
			}else{
				awakeFirst = false;
			}
	}

	/// <summary>
	/// In the menu, a tap counts when it falls inside the ItemBackground bounds centred on this
	/// object; in game, a fixed screen-fraction rectangle is used.
	/// </summary>
	protected override void ClickedOnSelection()
	{
		base.ClickedOnSelection();

		if(GameController.currentGameState.Equals(GameState.MENU))
		{
			itemButton = selectedItem.transform.FindChild("ItemBackground").gameObject;
			if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > transform.position.x - itemButton.renderer.bounds.size.x/2
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x < transform.position.x + itemButton.renderer.bounds.size.x/2
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).y > transform.position.y - itemButton.renderer.bounds.size.y/2
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).y < transform.position.y + itemButton.renderer.bounds.size.y/2)
			{
				OnClickEvent();
			}
		}
		else if(GameController.currentGameState.Equals(GameState.INGAME))
		{
			if(SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * .44f
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * .555f
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).y > ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * .31f
				&& SoccerUtilities.ScreenToWorldPoint2D(InputController.instance.TouchPosition(0)).y < ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * .65f)
			{
				OnClickEvent();
			}
		}
	}

	/// <summary>
	/// Looks up the shop id of the selected item. "free" removes the reward item and records it,
	/// "offerwall" opens the offerwall, and any other id requests a purchase; the last two show the
	/// loading spinner.
	/// </summary>
	private void OnClickEvent()
	{
		itemScript = selectedItem.GetComponent<SwipeSelectionItem>();
		string id = itemScript.GetItemId();
		DebugTORDALOR.Log(coinShop.GetShopItemID(int.Parse(id)));

		
		if(coinShop.GetShopItemID(int.Parse(id)) == "free")
		{
			SetInstallation("100");
			GameController.FacebookLikedUs();
		}
		else if(coinShop.GetShopItemID(int.Parse(id)) == "offerwall")
		{
			SpinnerDisplayLoading.SetSpinnerEnabled(true);
			VirtualCurrencyController.OpenOfferwall();
		}
		else
		{
			SpinnerDisplayLoading.SetSpinnerEnabled(true);
			miberen.AbstractManager<galrerel.BillingManager,miberen.BillingConnector,galrerel.BillingManager.Delegate>.Instance.RequestPurchase
				(coinShop.GetShopItemID(int.Parse(id)), "MyBillingModule");
		}
	}

	
	/// <summary>
	/// For example, "2700" resolves to key 1, and every item whose parsed id is 1 is removed.
	/// </summary>
	public void SetInstallation(string _value)
	{
		int iKey = itemCostsDict.FirstOrDefault(x=>x.Value == _value).Key;
		for (int i = 0;i <= selectionItems.Count - 1;i ++)
		{
			if(int.Parse(selectionItems[i].gameObject.GetComponent<SwipeSelectionItem>().GetItemId()) == iKey)
			{
				RemoveItemFromSelection(i);
			}
		}
	}

		public void EliminateAdsShopItem()
		{
			SetInstallation("Remove Ads");
		}

		/// <summary>
		/// The enter control triggers the same action as a tap on the current selection.
		/// </summary>
		protected override void ScrollSelectionUpdate()
		{
			if(InputController.ControlEnterUp)
			{
				OnClickEvent();
			}
		}
}
