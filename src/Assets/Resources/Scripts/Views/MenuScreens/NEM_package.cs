/*
 * Drives two shop package buttons, told apart by transform name. ButtonRight shows a store price
 * for one coin package and starts a purchase through BillingManager on release. ButtonLeft shows a
 * free "like us" offer until the liked-us status is set, then a standard offer that opens the
 * offerwall. OnEnable swaps the free and standard children each time the object is shown, once
 * OnButtonStart has found them.
 */
using System;
using UnityEngine;

public class NEM_package : ButtonBase
{
	public static NEM_package instance;

	private bool facebookUsed;

	private CCText packageCostText;

	private CCText facebookText;

	private GameObject free;

	private GameObject standard;

	[SerializeField]
	private GameObject textPreis;

	private bool priceSetted;

	/// <summary>
	/// One product id is used for both the price lookup and RequestPurchase, so both refer to the
	/// same store item.
	/// </summary>
	private string packageRight = "com.hg.spsfootball.coinpackage03";

	private void OnEnable()
	{
		this.facebookUsed = GameController.instance.GetLikedUsStatus;
		if (!this.facebookUsed)
		{
			// free and standard are null before OnButtonStart and always on ButtonRight. free also
			// stays null if the status was already set at start. This check keeps OnEnable from
			// touching them in those cases.
			if (this.standard != null && this.free != null)
			{
				this.standard.SetActive(false);
				this.free.SetActive(true);
			}
		}
		else if (this.standard != null && this.free != null)
		{
			this.free.SetActive(false);
			this.standard.SetActive(true);
		}
	}

	protected override void OnButtonStart()
	{
		// For these five language codes the price text's TBLocaleAdjust is switched off.
		// getPackagePrice turns it back on only when it falls back to the localized "get it" text.
		if (this.textPreis != null && (TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "ja" || TBLocalization.currentLocale.LanguageCode == "ru" || TBLocalization.currentLocale.LanguageCode == "tr" || TBLocalization.currentLocale.LanguageCode == "zh"))
		{
			this.textPreis.GetComponent<TBLocaleAdjust>().enabled = false;
		}
		this.facebookUsed = GameController.instance.GetLikedUsStatus;
		if (base.transform.name == "ButtonRight")
		{
			this.getPackagePrice(this.packageRight);
		}
		else if (base.transform.name == "ButtonLeft")
		{
			this.standard = base.transform.FindChild("standard").gameObject;
			if (!this.facebookUsed)
			{
				this.free = base.transform.FindChild("free").gameObject;
				this.free.transform.FindChild("img").transform.GetComponent<SpriteRenderer>().sprite = SpriteLoader.GetSprite("shop_elements_1", "coinpack_6", false);
				this.free.SetActive(true);
				this.facebookText = base.transform.FindChild("free/TextPreis").GetComponent<CCText>();
				string languageCode = TBLocalization.currentLocale.LanguageCode;
				// Russian uses the short like-text key; every other language uses T_LIKE_US.
				if (languageCode == "ru")
				{
					this.facebookText.Text = TBLocalization.Instance.Get("T_FACEBOOK_LIKE_SHORT", this.facebookText, false);
				}
				else
				{
					this.facebookText.Text = TBLocalization.Instance.Get("T_LIKE_US", this.facebookText, false);
				}
			}
			else
			{
				this.standard.SetActive(true);
			}
		}
		base.OnButtonStart();
	}

	protected override void OnButtonUp()
	{
		if (base.transform.name == "ButtonRight")
		{
			SpinnerDisplayLoading.SetSpinnerEnabled(true);
			DebugTORDALOR.Log("Paket: " + this.packageRight);
			miberen.AbstractManager<galrerel.BillingManager, miberen.BillingConnector, galrerel.BillingManager.Delegate>.Instance.RequestPurchase(this.packageRight, "MyBillingModule");
		}
		else if (base.transform.name == "ButtonLeft" && this.facebookUsed)
		{
			SpinnerDisplayLoading.SetSpinnerEnabled(true);
			VirtualCurrencyController.OpenOfferwall();
		}
		else if (base.transform.name == "ButtonLeft" && !this.facebookUsed)
		{
			// The status is set locally and the children are swapped before GameController is
			// told, so the next press takes the offerwall branch.
			this.facebookUsed = true;
			this.free.SetActive(false);
			this.standard.SetActive(true);
			GameController.FacebookLikedUs();
		}
		// Runs after every branch, so the button stays selected after any press.
		base.Selected = true;
	}

	private void getPackagePrice(string _packageRight)
	{
		this.packageCostText = base.transform.FindChild("TextPreis").GetComponent<CCText>();
		galrerel.BillingManager.PurchaseItem purchaseItem = null;
		// TryGetValue leaves purchaseItem null when the store list has no entry for this id.
		miberen.AbstractManager<galrerel.BillingManager, miberen.BillingConnector, galrerel.BillingManager.Delegate>.Instance.GetAvailableItems("MyBillingModule").TryGetValue(_packageRight, out purchaseItem);
		// The literal marks "no price found". It is checked right after and then replaced with the
		// localized T_INAPP_GET_IT text.
		string text = "!get it!";
		if (purchaseItem != null && !string.IsNullOrEmpty(purchaseItem.getItemPrice()))
		{
			text = purchaseItem.getItemPrice();
		}
		this.packageCostText.Text = text;
		if (this.packageCostText.Text == "!get it!")
		{
			if (this.textPreis != null && (TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "ja" || TBLocalization.currentLocale.LanguageCode == "ru" || TBLocalization.currentLocale.LanguageCode == "tr" || TBLocalization.currentLocale.LanguageCode == "zh"))
			{
				this.textPreis.GetComponent<TBLocaleAdjust>().enabled = true;
			}
			this.packageCostText.Text = TBLocalization.Instance.Get("T_INAPP_GET_IT", this.packageCostText, false);
		}
	}
}
