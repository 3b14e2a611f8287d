/*
 * Maps shop item indices to store product ids and looks up a product's displayed price from the
 * billing module "MyBillingModule".
 */
using UnityEngine;
using galrerel;

public class CoinShopScript : MonoBehaviour
{
	// indexed by the coin shop's item ids: 0-3 coin packs, 4 remove ads, 5 Facebook like, 6 offerwall
	private string[] shopItemIDs = new string[]
	{
		"com.hg.spsfootball.coinpackage01",
		"com.hg.spsfootball.coinpackage02",
		"com.hg.spsfootball.coinpackage03",
		"com.hg.spsfootball.coinpackage04",
		"com.hg.spsfootball.removeads",
		"free",
		"offerwall"
	};

	public string GetShopItemID(int itemId)
	{
		// There is no bounds check: an index outside 0 to 6 throws IndexOutOfRangeException.
		return shopItemIDs[itemId];
	}

	public int GetShopItemsCount()
	{
		return shopItemIDs.Length;
	}

	public string GetShopItemData(string productId)
	{
		BillingManager.PurchaseItem purchaseItem = null;
		// A product the module does not list leaves purchaseItem null.
		BillingManager.Instance.GetAvailableItems("MyBillingModule").TryGetValue(productId, out purchaseItem);
		if (purchaseItem != null && !string.IsNullOrEmpty(purchaseItem.getItemPrice()))
		{
			return purchaseItem.getItemPrice();
		}
		// Both a missing product and an empty price fall back to this text.
		return "!get it!";
	}
}
