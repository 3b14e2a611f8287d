using System;
using System.Collections.Generic;
using System.IO;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;
using static Example.Kit;

public class InterfaceTests
{
    public InterfaceTests()
    {
        // xUnit builds a new instance for each test, so every test begins its own process here
        // before any scene is registered.
        NewProcess.Begin("interface");
    }

    // The first scene holds the GameController with its controllers and its spinner, as the game's scene sets them.
    private static void RegisterStartScene()
    {
        // Scene "Start" at index 0, filled when it loads; the GameController's serialized fields
        // are set by name, as the scene file would set them.
        Host.RegisterScene("Start", 0, () =>
        {
            GameObject go = new GameObject("GameController");
            GameController gc = go.AddComponent<GameController>();
            // The spinner is a prefab so that the controller instantiates its own copy as a child,
            // next to the AdHolder prefab.
            GameObject spinner = Host.Prefab(() =>
            {
                GameObject s = new GameObject("SpinnerDisplayLoading");
                s.AddComponent<SpinnerDisplayLoading>();
                return s;
            });
            // An empty array, not null: no prefab is instantiated outside the controller.
            Set(gc, "instantiatedOnStart", new GameObject[0]);
            Set(gc, "instantiatedOnStartAsChild", new[] { Host.Prefab(() => new GameObject("AdHolder")), spinner });
            Set(gc, "loadFromWebController", go.AddComponent<LoadFromWebController>());
            Set(gc, "interstitialController", go.AddComponent<InterstitialController>());
            Set(gc, "virtualCurrencyController", go.AddComponent<VirtualCurrencyController>());
            Set(gc, "socialGamingController", go.AddComponent<SocialGamingController>());
        });
    }

    private static Sprite NewSprite()
    {
        // Each call gives a distinct sprite; the tests tell sprites apart with Assert.Same, that
        // is by reference.
        return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    }

    // As the engine sends it to a script's object: the pointer messages in the order a tap brings them.
    private static void Click(GameObject button)
    {
        // Down, then up-as-button, then up: a component that acts on any of the three sees them in
        // this order.
        button.SendMessage("OnMouseDown");
        button.SendMessage("OnMouseUpAsButton");
        button.SendMessage("OnMouseUp");
    }

    // A finger tapping the middle of the screen, seen through the scene's camera.
    private static void Tap()
    {
        // Integer division: a width of 1025 gives 512.
        Vector2 middle = new Vector2(Screen.width / 2, Screen.height / 2);
        // Press and release each get their own 0.02 s step, so they land in separate frames.
        Host.Touch(0, middle, true);
        Host.Step(0.02f);
        Host.Touch(0, middle, false);
        Host.Step(0.02f);
    }

    private static CCText Text(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<CCText>();
    }

    [Fact]
    public void AButtonClickRunsOnlyWhileButtonsAreAllowedAndTheButtonIsEnabled()
    {
        // An orthographic camera at (0, 0, -10) puts world x = 0, y = 0 at the screen's middle,
        // where the button's collider sits and Tap presses.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>().orthographic = true;
        GameObject go = new GameObject("ButtonBack");
        go.AddComponent<BoxCollider2D>();
        ButtonBack button = go.AddComponent<ButtonBack>();
        // One frame first so the button starts before it is tapped; the flag is cleared
        // afterwards.
        Host.Step(0.02f);
        MenuController.MenuBackButtonPressed = false;

        // Three taps: blocked for all buttons, blocked for this disabled one, then let through.
        ButtonBase.buttonsAllowed = false;
        Tap();
        Assert.False(MenuController.MenuBackButtonPressed);

        ButtonBase.buttonsAllowed = true;
        button.setEnabled(false);
        Tap();
        Assert.False(MenuController.MenuBackButtonPressed);

        button.setEnabled(true);
        Tap();
        Assert.True(MenuController.MenuBackButtonPressed);
    }

    [Fact]
    public void TheMenusSelectAPlainButtonShowingItsSelectedSpritesAndEnterClicksIt()
    {
        // Two separate sprites, so the swap to the selected one and back can be seen.
        Sprite normal = NewSprite();
        Sprite selected = NewSprite();
        GameObject go = new GameObject("ButtonPlay");
        go.AddComponent<SpriteRenderer>().sprite = normal;
        ButtonChapterSelectionPlay button = go.AddComponent<ButtonChapterSelectionPlay>();
        Set(button, "normalBackground", normal);
        Set(button, "selectedBackground", selected);
        Host.Step(0.02f);
        MenuController.MenuForwardButtonPressed = false;

        // as MenuControllerParent.SelectGameObject and its key navigation reach whatever they select
        ISelectableButton selection = Array.Find(go.GetComponents<MonoBehaviour>(), c => c is ISelectableButton) as ISelectableButton;
        selection.selectabelButton_Selected = true;
        selection.SelectabelButton_OnButtonGamepadOrKeyboardSelect();
        Assert.Same(selected, go.GetComponent<SpriteRenderer>().sprite);

        // Enter down and then up act as the click, which raises MenuForwardButtonPressed.
        selection.SelectabelButton_OnEnterDown();
        selection.SelectabelButton_OnEnterUp();
        Assert.True(MenuController.MenuForwardButtonPressed);

        selection.SelectabelButton_OnButtonGamepadOrKeyboardDeselect();
        selection.selectabelButton_Selected = false;
        Assert.Same(normal, go.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheCoinShopListsTheStorePricesAndGetItWhereNoPriceIsKnown()
    {
        RegisterStartScene();
        Host.Start();
        // the store reports the price of the first coin pack only
        BillingConnector store = BillingManager.Instance.GetModule("MyBillingModule");
        store.AvailableItems.Add("com.hg.spsfootball.coinpackage01", new BillingManager.PurchaseItem("com.hg.spsfootball.coinpackage01", true));
        // The message packs module, item id, title and price into one string split by '#'; only
        // the first coin pack gets a price.
        BillingManager.Instance.SendMessage("fireOnReceivedItemInformation", "MyBillingModule#com.hg.spsfootball.coinpackage01#500 Coins#0,99 €");

        GameObject shop = new GameObject("CoinShop");
        shop.AddComponent<CoinShopScript>();
        GameObject scroll = new GameObject("ScrollSelection");
        scroll.transform.parent = shop.transform;
        // Inactive while its items and list are set up: an inactive object's scripts don't wake
        // until SetActive(true), so they wake with the list filled.
        scroll.SetActive(false);
        ScrollSelectionCoinShop selection = scroll.AddComponent<ScrollSelectionCoinShop>();
        List<GameObject> items = new List<GameObject>();
        CCText[] prices = new CCText[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject item = new GameObject("Item" + i);
            item.transform.parent = scroll.transform;
            // Each item's id is its index as a string, 0 to 6.
            Set(item.AddComponent<SwipeSelectionItem>(), "itemId", i.ToString());
            Text("TextCoins", item.transform);
            prices[i] = Text("TextPreis", item.transform);
            item.AddComponent<TextSettingScript>();
            items.Add(item);
        }
        Set(selection, "selectionItems", items);
        scroll.SetActive(true);
        // Two frames, so the shop and the items have started and the prices are written.
        Host.Step(0.02f);
        Host.Step(0.02f);

        // Item 0 shows the price the store sent; items 1 and 4 have no price, so they show the
        // get-it text; item 5 shows the like-us text.
        Assert.Equal("0,99 €", prices[0].Text);
        Assert.Equal(Language.Get("T_INAPP_GET_IT"), prices[1].Text);
        Assert.Equal(Language.Get("T_INAPP_GET_IT"), prices[4].Text);
        Assert.Equal(Language.Get("T_LIKE_US"), prices[5].Text);
    }

    // A level's VS popup with its ball choice, the level's ball and a start button, as the level scenes hold them.
    private static void BuildLevel()
    {
        GameObject ball = new GameObject("Ball");
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody2D>();
        GameObject ballSprite = new GameObject("BallSprite");
        ballSprite.transform.parent = ball.transform;
        ballSprite.AddComponent<SpriteRenderer>();
        ballSprite.AddComponent<Animator>();
        foreach (string path in new[] { "BallFire/BallFire1", "BallFire/BallFire2", "Trail/Particle System" })
        {
            // A path names a parent and a child; the parent is made only if Find misses it, so
            // BallFire ends up holding both fire systems.
            string[] names = path.Split('/');
            Transform parent = ball.transform.Find(names[0]);
            if (parent == null)
            {
                parent = new GameObject(names[0]).transform;
                parent.parent = ball.transform;
            }
            GameObject ps = new GameObject(names[1]);
            ps.transform.parent = parent;
            ps.AddComponent<ParticleSystem>();
        }
        BallBase ballBase = ball.AddComponent<BallBase>();
        // Five ball sprites, one for each ball type the level's ball may show.
        ballBase.ballSprites = new Sprite[5] { NewSprite(), NewSprite(), NewSprite(), NewSprite(), NewSprite() };
        new GameObject("ShootIndicator").tag = "ShootIndicator";

        GameObject popup = new GameObject("VSPopup");
        popup.AddComponent<VSPopup>();
        GameObject selectionObject = new GameObject("BallSelection");
        selectionObject.transform.parent = popup.transform;
        BallSelection selection = selectionObject.AddComponent<BallSelection>();
        BallShopButton[] buttons = new BallShopButton[2];
        BallType[] types = { BallType.NORMAL, BallType.DECEPTION };
        // The normal ball is free; the deception ball costs 300.
        int[] prices = { 0, 300 };
        for (int i = 0; i < 2; i++)
        {
            GameObject go = new GameObject("BallShopButton" + i);
            go.transform.parent = selectionObject.transform;
            go.AddComponent<SpriteRenderer>();
            CCText price = Text("PriceText", go.transform);
            price.gameObject.AddComponent<TBLocaleAdjust>();
            buttons[i] = go.AddComponent<BallShopButton>();
            buttons[i].myBallType = types[i];
            buttons[i].ballPrice = prices[i];
            Set(buttons[i], "priceText", price);
        }
        // The normal ball is selected until a button is clicked.
        selection.currentSelectedButton = buttons[0];
        GameObject start = new GameObject("StartButton");
        start.transform.parent = popup.transform;
        Set(start.AddComponent<BallSelectionStartButton>(), "ballSelection", selection);
    }

    private static void ChooseDeceptionBall()
    {
        // Selects the deception ball, then starts the level with it.
        Click(GameObject.Find("BallShopButton1"));
        Click(GameObject.Find("StartButton"));
    }

    [Fact]
    public void ChoosingABallGivesTheLevelBallItsTypeFreeTheFirstTimeThenForItsPrice()
    {
        RegisterStartScene();
        Host.RegisterScene("Chapter_1_Level_1", 1, BuildLevel);
        Host.Start();
        // 1000 coins: the first choice leaves them at 1000, the second takes 300 and leaves 700.
        GameController.instance.PlayerCoins = 1000;
        Application.LoadLevel("Chapter_1_Level_1");
        // Two frames after the load, so the popup and its buttons have started before they are
        // clicked.
        Host.Step(0.02f);
        Host.Step(0.02f);

        ChooseDeceptionBall();
        Assert.Equal(BallType.DECEPTION, GameObject.FindWithTag("Ball").GetComponent<BallBase>().ballType);
        Assert.Equal(1000, GameController.instance.PlayerCoins);
        // The free first use is recorded, which is why the same choice costs its price on the
        // reload.
        Assert.True(GameController.WasBallAlreadyUsed((int)BallType.DECEPTION));

        Application.LoadLevel("Chapter_1_Level_1");
        Host.Step(0.02f);
        Host.Step(0.02f);
        ChooseDeceptionBall();
        Assert.Equal(BallType.DECEPTION, GameObject.FindWithTag("Ball").GetComponent<BallBase>().ballType);
        Assert.Equal(700, GameController.instance.PlayerCoins);
    }

    [Fact]
    public void ALevelLoadGoesThroughTheLoadingScreenToTheLevel()
    {
        RegisterStartScene();
        // The loading screen at index 1, the level at index 2, each built when it loads.
        Host.RegisterScene("LoadingScreen", 1, () => new GameObject("LoadingScreen").AddComponent<LoadingScreen>());
        Host.RegisterScene("Chapter_1_Level_2", 2, () => new GameObject("Level"));
        Host.Start();
        InterstitialController.interstitialCanBeShownInNextLoadingScreen = true;

        // One frame shows the loading screen; the next has already reached the level.
        SoccerUtilities.LoadLevel("Chapter_1_Level_2");
        Host.Step(0.02f);
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Host.Step(0.02f);
        Assert.Equal("Chapter_1_Level_2", Application.loadedLevelName);
    }
}
