/*
 * Fills one coin-shop item's texts: the coin amount from the scroller's cost dictionary and, once
 * the shop data is ready, the price. Start finds the CoinShopScript two levels up, the
 * ScrollSelectionCoinShop parent and the item id, and writes the coin text. Update waits until the
 * shop reports as many items as the dictionary holds, then calls setPrices once. setPrices maps
 * ids 0–4 to store product prices and ids 5 and 6 to localized labels, and replaces a "!get it!"
 * result with a localized label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Text setting script.
/// </summary>
public class TextSettingScript : MonoBehaviour 
{
	private string itemID;
	
	private string plusCoins;
	private string costRealMoney;
	
	private CCText coinsText;
	private CCText costText;
	
	Dictionary<int, string> itemCostsDict = new Dictionary<int, string>();
	
	CoinShopScript onlineShopData;
	ScrollSelectionCoinShop coinShopSwipeScript;

    private bool settedPrices;

	[SerializeField]
	private GameObject textPreis;
	
	void Start()
	{
		//memo: Fixt some cost positions -> FB / 00
		if (textPreis != null) 
		{
			// For these three languages, the price text's locale adjustment is switched off here
			// and switched on again only when the get-it label is shown.
			if (TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "es" || TBLocalization.currentLocale.LanguageCode == "fr")
			{
				textPreis.GetComponent<TBLocaleAdjust>().enabled = false;
			}
		}
		
		onlineShopData = transform.parent.transform.parent.GetComponent<CoinShopScript>();
		coinShopSwipeScript = transform.parent.GetComponent<ScrollSelectionCoinShop>();
		itemCostsDict = coinShopSwipeScript.GetItemCostsDict();
		
		coinsText = this.transform.FindChild("TextCoins").GetComponent<CCText>();
		costText = this.transform.FindChild("TextPreis").GetComponent<CCText>();
		
		itemID = this.gameObject.GetComponent<SwipeSelectionItem>().GetItemId();

		// If the id is missing, plusCoins stays null and is assigned to the text as is.
		if (itemCostsDict.ContainsKey(int.Parse(itemID)))
		{
			plusCoins = itemCostsDict[int.Parse(itemID)];
		}

		coinsText.Text = plusCoins; 
	}

	void Update()
	{
		// Count() on the dictionary equals its Count; settedPrices makes this fire only once.
		if (!settedPrices && onlineShopData.GetShopItemsCount() == itemCostsDict.Count())
        {
            setPrices();
            settedPrices = true;
        }
	}
	
	public void setPrices()
	{
		//Prices for IAP (coins)
		if (itemID == "0") 
		{
			costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage01");
		}
		else if (itemID == "1")
		{
			costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage02");
		}
		else if (itemID == "2")
		{
			costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage03");
		}
		else if (itemID == "3")
		{
			costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage04");
		}
		else if (itemID == "4")
		{
			costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.removeads");		// RemoveAds
		}
		//Prices free, like us and offerwall coins
		else if (itemID == "5")
		{
			costRealMoney = TBLocalization.Instance.Get("T_LIKE_US", costText);
		}
		else if (itemID == "6")
		{
			costRealMoney = TBLocalization.Instance.Get("T_FREE", costText);
		}
		
		// For ids outside 0–6, costRealMoney keeps its previous value, null on the first call.
		if (costRealMoney == "!get it!")
		{
			//memo: Fixt some cost positions -> FB / 00/ GOOGLE
			if (textPreis != null) 
			{
				if (TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "es" || TBLocalization.currentLocale.LanguageCode == "fr")
				{
					textPreis.GetComponent<TBLocaleAdjust>().enabled = true;
				}
			}
			
			costText.Text = (TBLocalization.Instance.Get("T_INAPP_GET_IT", costText));
		} 
		else
		{
			costText.Text = costRealMoney;
		}
		
	}
}
