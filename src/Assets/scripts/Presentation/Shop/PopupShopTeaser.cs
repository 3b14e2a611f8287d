/*
 * Shop popup that offers one outfit the player has not unlocked yet and previews it on the
 * player's team. PopupStart collects the locked outfit indices and picks the most expensive one
 * the player can afford, or else a random one. It applies that outfit, fades in and shows the
 * popup after 0.4 s; if no outfit is locked, it loads the next level straight away. PopupUpdate
 * watches the coin count to switch the labels once the price becomes affordable. Declining
 * restores the earlier outfit and moves on, and OnDestroy restores it as well unless a purchase
 * has marked it checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupShopTeaser : PopupBase
{
    private CCText textBoxPrice;
    private GameObject coinIcon;
    [SerializeField]
    private GameObject labelNotEnoughMoney;
    [SerializeField]
    private GameObject labelEnoughMoney;
    /// <summary>
    /// Outfit the team wore before the preview; it is restored on decline, and in OnDestroy unless
    /// a purchase was marked.
    /// </summary>
    private CustomizationController.Outfit outfitBefore;
    public CustomizationController.Outfit previousOutfit { get; private set; }
    public int outfitPrice { get; private set; }
    public CustomizationController.Outfit outfit { get; private set; }
    /// <summary>
    /// Set by SetOutfitChecked after a purchase, so OnDestroy keeps the bought outfit instead of
    /// restoring the old one.
    /// </summary>
    private bool outfitSetCheck = false;
    /// <summary>
    /// Coin count at the last check, so PopupUpdate only reacts when the coins change.
    /// </summary>
    private int coinsLastStep;

    protected override void PopupStart()
    {
        InterstitialController.interstitialCanBeShownInNextLoadingScreen = false;

        outfitBefore = Singleton<CustomizationController>.Instance.myTeamOutfit;
        coinsLastStep = GameController.instance.PlayerCoins;
        DebugTORDALOR.Log("O Before: " + outfitBefore);

        outfit = CustomizationController.Outfit.DEFAULT;

        int outfitCount = GameController.GetOutfitCount();
        List<int> outfitsWhicHaveNotBeenUnlockedYet = new List<int>();
        int _teamId = -1;

        // Index 1 is checked against the current team and every other index against team 0, which
        // matches the unlock rule in PopupShopButtonYes.
        for (int i = 0; i < outfitCount; i++)
        {
            if (i == 1)
            {
                _teamId = GameController.instance.currentTeam;
            }
            else
            {
                _teamId = 0;
            }
            if (!GameController.instance.IsOutfitUnlocked(_teamId, i))
            {
                outfitsWhicHaveNotBeenUnlockedYet.Add(i);
            }
        }

        if (outfitsWhicHaveNotBeenUnlockedYet.Count == 0)
        {
            SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen, true);
            return;
        }

        // bestOutfit starts at 0, so outfit 0's price is the bar to beat: a locked outfit wins
        // only if it is affordable and dearer than the current best. For example, with outfit 0 at
        // 50, locked outfits 1 and 2 at 100 and 300, and 200 coins, outfit 1 is picked.
        int bestOutfit = 0;
        for (int i = 0; i < outfitsWhicHaveNotBeenUnlockedYet.Count; i++)
        {
            if (GameController.GetOutFitPrice((CustomizationController.Outfit)outfitsWhicHaveNotBeenUnlockedYet[i]) <= GameController.instance.PlayerCoins
                && GameController.GetOutFitPrice((CustomizationController.Outfit)outfitsWhicHaveNotBeenUnlockedYet[i])
                    > GameController.GetOutFitPrice((CustomizationController.Outfit)bestOutfit))
            {
                bestOutfit = outfitsWhicHaveNotBeenUnlockedYet[i];
            }
        }

        // A result of 0 means no locked outfit beat outfit 0, and it is handled the same as
        // nothing affordable.
        if (bestOutfit == 0)
        {
            outfit = (CustomizationController.Outfit)outfitsWhicHaveNotBeenUnlockedYet[UnityEngine.Random.Range(0, outfitsWhicHaveNotBeenUnlockedYet.Count)]; // chose an outfit which the player cannot afford yet
            labelNotEnoughMoney.SetActive(true);
            labelEnoughMoney.SetActive(false);
        }
        else
        {
            outfit = (CustomizationController.Outfit)bestOutfit; // offer the outfit the player can afford yet (most expensive)
            labelNotEnoughMoney.SetActive(false);
            labelEnoughMoney.SetActive(true);
        }

        ApplyOutfit(outfit);
        Fade.FadeIn(0.4f);
        // Showing is delayed by the same 0.4 s as the fade-in.
        Invoke("Show", 0.4f);

        textBoxPrice = transform.FindChild("Panel/Content/PriceText").GetComponent<CCText>();
        // PopupShopButtonYes reads this price when the player tries to buy.
        outfitPrice = GameController.GetOutFitPrice(outfit);
        textBoxPrice.Text = outfitPrice.ToString();
        coinIcon = transform.FindChild("Panel/Content/CoinIcon").gameObject;

        // The bounds are refreshed after the price text changes, but only when the text already
        // has a mesh.
        if (textBoxPrice.mesh != null)
        {
            textBoxPrice.mesh.RecalculateBounds();
        }
    }

    public void OutfitNotBoughtAction()
    {
        Singleton<CustomizationController>.Instance.SetMyTeamOutfit(outfitBefore);
    }

    /// <summary>
    /// Resets the team to DEFAULT and reapplies it before applying the target outfit, so the target
    /// always starts from the default look; the flag parameter lets OnDestroy record that the
    /// restore has been done.
    /// </summary>
    private void ApplyOutfit(CustomizationController.Outfit outfitToApply, bool _outfitSetCheck = false)
    {
        if (Singleton<CustomizationController>.Instance != null)
        {
            Singleton<CustomizationController>.Instance.SetMyTeamOutfit(CustomizationController.Outfit.DEFAULT);
            Singleton<CustomizationController>.Instance.ReapplyCurrentTeam(false, false);
            Singleton<CustomizationController>.Instance.SetMyTeamOutfit(outfitToApply);
            Singleton<CustomizationController>.Instance.ReapplyCurrentTeam(true, true);
            outfitSetCheck = _outfitSetCheck;
        }
    }

    protected override void PopupUpdate()
    {
        base.PopupUpdate();
        if (coinsLastStep != GameController.instance.PlayerCoins)
        {
            coinsLastStep = GameController.instance.PlayerCoins;
            CheckTextUpdate();
        }
    }

    private void CheckTextUpdate()
    {
        // Only ever switches to the affordable label; if the coins drop again, the labels stay as
        // they are.
        if (coinsLastStep >= GameController.GetOutFitPrice(outfit))
        {
            labelNotEnoughMoney.SetActive(false);
            labelEnoughMoney.SetActive(true);
        }
    }

    public void SetOutfitChecked(bool value)
    {
        outfitSetCheck = value;
    }

    public void NotBoughtButtonAction()
    {
        // Blocks further button input while the fade-out and scene load run.
        ButtonBase.buttonsAllowed = false;

        Fade.FadeOut(0.35f);

        Hide();
        OutfitNotBoughtAction();
        Invoke("LoadNextScene", 0.4f);
    }

    void LoadNextScene()
    {
        SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen, true);
    }

    void OnDestroy()
    {
        // Covers leaving the scene without a purchase, for example after declining, by putting the
        // earlier outfit back.
        if (!outfitSetCheck)
        {
            ApplyOutfit(outfitBefore, true);
        }
    }
}
