/*
 * Shop button for one jersey outfit. It shows the outfit's price or a tick, buys the outfit on
 * release when the player has enough coins, and previews it when swipe-selected. OnButtonStart
 * finds the child objects by name, refreshes the status and subscribes to the jersey-selection
 * event. That event reloads the shop outfit sprite when applyTeamSprite is set and refreshes the
 * status again; OnDestroy unsubscribes.
 */
using UnityEngine;

public class JerseyShopButton : ButtonBase, ISwipeSelectionButton {
	
	[SerializeField] private Sprite spriteNotBought;
	[SerializeField] private Sprite spriteBought;
	[SerializeField] private CustomizationController.Outfit outfit;
	
	//Price
	private CCText priceText;
	private GameObject iconCoin;
	//Tick
	private SpriteRenderer tickIconSpriteRenderer;
	private int price;
	
	[SerializeField] bool applyTeamSprite = false;
	[SerializeField] bool purchased = false;
	[SerializeField] bool shared = false;
	
	[SerializeField] private AudioClip audioLocked;
	[SerializeField] private AudioClip audioUnlock;
	[SerializeField] private AudioClip audioUnlocked;
	//Shop out Fit
	private SpriteRenderer shopOutfitRenderer;
	/// <summary>
	/// The child names CoinText, CoinIcon, Tick and ShopOutfit must exist under this object, or the
	/// lookups fail before status and events are set up.
	/// </summary>
	protected override void OnButtonStart ()
	{
		myRenderer = GetComponent<SpriteRenderer>();
		priceText = transform.FindChild("CoinText").GetComponent<CCText>();
		iconCoin = transform.FindChild("CoinIcon").gameObject;
		tickIconSpriteRenderer = transform.FindChild("Tick").GetComponent<SpriteRenderer>();
		shopOutfitRenderer = transform.FindChild("ShopOutfit").GetComponent<SpriteRenderer>();
		UpdateStatus();
		RegisterAllEvents();
	}
	
	void RegisterAllEvents()
	{
		MenuController.OnGoingToJerseySelection += ApplyCurrentShopOutfit;
	}
	
	void UnRegisterAllEvents()
	{
		MenuController.OnGoingToJerseySelection -= ApplyCurrentShopOutfit;
	}
	
	/// <summary>
	/// Reads the price and the unlock state for the current team; a price of 0 shows the localized
	/// T_FREE text instead of a number.
	/// </summary>
	void UpdateStatus()
	{
		price =  GameController.GetOutFitPrice(outfit);
		bool isPurchased = GameController.instance.IsOutfitUnlocked (GameController.instance.currentTeam, (int)outfit);
		
		if(price == 0)
			priceText.Text =  TBLocalization.Instance.Get("T_FREE",priceText);
		else
			priceText.Text = price.ToString();
		
		playSound = false; //Play unPressed no sound
							
		SetPurchased(isPurchased);
	}

	//Sets the Sprites and text
	void SetPurchased (bool value){
		// The button's own sprite, the price text, the coin icon and the tick all follow the
		// purchased flag, and the flag is stored for later OnButtonUp checks.
		if (!value){
			myRenderer.sprite = spriteNotBought;
		}else{
			myRenderer.sprite = spriteBought;
		}
		
		priceText.gameObject.SetActive(!value);
		if(price != 0)
		iconCoin.SetActive(!value); //Disable Coin
		else 
			iconCoin.SetActive(false); //Disable Coin but still make sure free is shown
		
				
		tickIconSpriteRenderer.gameObject.SetActive(value);
		purchased = value;
	}
	
	protected override void OnButtonUp ()
	{
		//if Player has enough money and was not purchased => OPEN
		if (!(purchased) && (GameController.instance.PlayerCoins >= price)){
			GameController.instance.PlayerCoins -= price;
			GameController.instance.SavePlayerCoins();
			// Shared outfits are unlocked under team 0; all others are unlocked under the current
			// team.
			if(shared)
				GameController.instance.UnlockOutfit(0, (int)outfit);
			else
				GameController.instance.UnlockOutfit(GameController.instance.currentTeam, (int)outfit);
			
			// Updates the visuals at once so the tick shows without waiting for the next
			// jersey-selection event.
			SetPurchased(true);
			Audio.PlaySound(audioUnlock);
			MenuController.MenuForwardButtonPressed = true; //Restes the Swipe Selection
		}else if ((GameController.instance.PlayerCoins < price) && (!(purchased))){
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
			Audio.PlaySound(audioLocked);
		}else if (purchased){
			Audio.PlaySound(audioUnlocked);
			MenuController.MenuForwardButtonPressed = true; //Restes the Swipe Selection
		}
		
	}
	
	
	/// <summary>
	/// A swipe selection previews the outfit by making it the team outfit and reapplying the
	/// current team.
	/// </summary>
	public void OnButtonSwipeSelected() {
		CustomizationController.Instance.SetMyTeamOutfit(outfit);
		CustomizationController.Instance.ReapplyCurrentTeam(true,false);
	}
	
	public void OnButtonClick(){
		OnMouseUpAsButton();
	}

	void ApplyCurrentShopOutfit()
	{
		if (applyTeamSprite) {
			ApplyShopOutfit(shopOutfitRenderer, (CustomizationController.TeamID)GameController.instance.currentTeam, outfit);
		}
		UpdateStatus();
	}
	
	void ApplyShopOutfit(SpriteRenderer spriteRenderer, CustomizationController.TeamID team, CustomizationController.Outfit outfit)
	{
		// Outfit 0 has no suffix, and others get an underscore plus index+1. For example, team 5
		// with outfit 2 loads shopoutfit_5_3.
		string suffix = ((int)outfit == 0 ? string.Empty : "_"+((int)outfit + 1).ToString());
		// Teams up to 18 use the page shop_outfits_1 and later teams use shop_outfits_2. GRE's
		// outfits above 0 are always on page 2.
		string pageName = ((int)team <= 18) ? "shop_outfits_1" : "shop_outfits_2";
		if ((team == CustomizationController.TeamID.GRE) && ((int)outfit > 0))
			pageName = "shop_outfits_2";
		spriteRenderer.sprite = LoadSpriteFromResouces("shopoutfit_"+((int)team).ToString()+suffix, pageName);
	}
	
	Sprite LoadSpriteFromResouces(string spriteName, string pageName)
	{
		return SpriteLoader.GetSprite(pageName, spriteName, false);
	}
	
	private void OnDestroy() {
		UnRegisterAllEvents();
	}
	
}
