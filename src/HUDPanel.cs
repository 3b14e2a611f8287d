/*
 * Shows or hides every HUDElement in the scene as one group through static calls on Instance,
 * which Awake sets. Start collects the elements and splits off those under the CoinDisplay, which
 * SetVisibleCoinShop moves in and out separately. SetVisible acts only when the requested state
 * differs from isVisible, and by default it takes the coin elements along.
 */
using System.Collections.Generic;
using UnityEngine;

public class HUDPanel : MonoBehaviour
{
    public static HUDPanel Instance;

    private List<HUDElement> hudElements = new List<HUDElement>();
    private HUDElement[] coinDisplayHudThings;

    private bool isVisible, show;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // FindObjectsOfType returns only active objects, so elements that are inactive at this
        // point are never moved; a CoinDisplay must exist in the scene or the next line throws.
        hudElements.AddRange(FindObjectsOfType<HUDElement>());
        coinDisplayHudThings = FindObjectOfType<CoinDisplay>().gameObject.GetComponentsInChildren<HUDElement>();

        for (byte i = 0; i < coinDisplayHudThings.Length; i++)
        {
            hudElements.Remove(coinDisplayHudThings[i]);
        }
    }

    private void ShowAllElements()
    {
        if (hudElements.Count > 0)
        {
            for (int i = 0; i < hudElements.Count; i++)
            {
                hudElements[i].MoveIn();
            }
        }
    }

    private void HideAllElements()
    {
        if (hudElements.Count > 0)
        {
            for (int i = 0; i < hudElements.Count; i++)
            {
                hudElements[i].MoveOut();
            }
        }
    }

    private static void Show()
    {
        Instance.isVisible = true;
        Instance.ShowAllElements();
    }

    private static void Hide()
    {
        Instance.isVisible = false;
        Instance.HideAllElements();
    }

	/// <summary>
	/// True whenever MenuControllerParent.currentPopupOpened holds any value other than the enum's
	/// default value; the result is passed on to the coin shop's buying button.
	/// </summary>
	private static bool plusButtonShouldBeShow
	{
		get
		{
			bool shouldBeShown = false;
			switch (MenuControllerParent.currentPopupOpened) 
			{
				case default(MenuControllerParent.MenuPopup):
					shouldBeShown = false;
				break;
				default:
					shouldBeShown = true;	
				break;
			}

			return shouldBeShown;
		}
	}

    private static void ShowCoinDisplay()
    {
        for (int i = 0; i < Instance.coinDisplayHudThings.Length; i++)
        {
            Instance.coinDisplayHudThings[i].MoveIn();
        }

		IngameMenuController.instance.coinShopButton.SetButtonBuyingActive(plusButtonShouldBeShow);
    }

    private static void HideCoinDisplay()
    {
        for (int i = 0; i < Instance.coinDisplayHudThings.Length; i++)
        {
            Instance.coinDisplayHudThings[i].MoveOut();
        }

        IngameMenuController.instance.coinShopButton.SetButtonBuyingActive(plusButtonShouldBeShow);
    }

    /// <summary>
    /// For example, SetVisible(false) while already hidden does nothing, including for the coin
    /// display; SetVisible(false, false) hides the panel but leaves the coin elements where they
    /// are.
    /// </summary>
    public static void SetVisible(bool state, bool includeCoinHud = true)
    {
        if (state && !Instance.isVisible)
        {
            Show();
            if (includeCoinHud) SetVisibleCoinShop(state);
        }
        else if (!state && Instance.isVisible)
        {
            Hide();

            if (includeCoinHud) SetVisibleCoinShop(state);
        }
    }

    /// <summary>
    /// Has no state check, so it can be called on its own, and it refreshes the buying button on
    /// every call.
    /// </summary>
    public static void SetVisibleCoinShop(bool state)
    {
        if (state)
        {
            ShowCoinDisplay();
        }
        else
        {
            HideCoinDisplay();
        }
    }
}
