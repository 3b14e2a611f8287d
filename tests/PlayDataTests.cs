/*
 * Checks the game's stored and configured data without the example's commands. Each test builds in
 * code the scene objects and prefabs it needs, fills their private serialized fields through Set,
 * and then checks what reaches sprites, the save game, the interstitial and currency settings or
 * the string table. StartGame registers a first scene that holds a GameController with its
 * controller components, starts the host and hands back the instance. The field initializer runs
 * NewProcess.Begin for every test, because xUnit makes a new instance of the class for each one,
 * so every test gets its own data folder and reset statics.
 */
using System;
using System.IO;
using System.Reflection;
using galrerel;
using UnityEngine;
using Xunit;
using static Example.Kit;

public class PlayDataTests
{
    /// <summary>
    /// Team numbers count from 1. The kit arrays and the clash table are indexed with the number
    /// minus one, so BRA reads homeKits[0] and the pair BRA, COL reads TrikotTable cell (0, 13).
    /// </summary>
    private const int BRA = 1, GER = 2, COL = 14;

    /// <summary>
    /// The downloaded-settings and strings tests write their XML and text files into this folder.
    /// </summary>
    private readonly string dataFolder = NewProcess.Begin("playdata");

    // The first scene holds the GameController with its controllers, as the game's scene sets them.
    private static GameController StartGame(string downloadableContentUrl)
    {
        // Registered as scene 0 under the name Start. Set writes the serialized fields that the
        // scene would hold, so a null content address reaches the web controller as null.
        Host.RegisterScene("Start", 0, () =>
        {
            GameObject go = new GameObject("GameController");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<OverlayController>();
            GameController gc = go.AddComponent<GameController>();
            LoadFromWebController web = go.AddComponent<LoadFromWebController>();
            Set(web, "downloadableContentUrl", downloadableContentUrl);
            // Empty arrays rather than null, so nothing extra is made at start.
            Set(gc, "instantiatedOnStart", new GameObject[0]);
            Set(gc, "instantiatedOnStartAsChild", new GameObject[0]);
            Set(gc, "loadFromWebController", web);
            Set(gc, "interstitialController", go.AddComponent<InterstitialController>());
            Set(gc, "virtualCurrencyController", go.AddComponent<VirtualCurrencyController>());
            Set(gc, "socialGamingController", go.AddComponent<SocialGamingController>());
        });
        // After the start, GameController.instance is the component built above, and tests change
        // it directly, as with currentTeam.
        Host.Start();
        return GameController.instance;
    }

    /// <summary>
    /// Finds a child by name or makes it, so calling it twice with the same name reuses the object.
    /// Chained calls build paths, and the button loop in the menu builder puts both buttons under a
    /// single Panel/Buttons.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        Transform found = parent.transform.Find(name);
        if (found != null)
        {
            return found.gameObject;
        }
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Makes count distinct sprites on 4x4 textures, named name0 up to name(count-1);
    /// Sprites("face", 5) gives face0 to face4. Because every entry is its own object, Assert.Same
    /// shows exactly which entry the game applied.
    /// </summary>
    private static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprites[i].name = name + i;
        }
        return sprites;
    }

    /// <summary>
    /// Reads the save back through the save controller at the game's own path, so assertions see
    /// what was written rather than what is held in memory.
    /// </summary>
    private static SaveDataContainer SavedGame()
    {
        return SaveDataController.Instance.Load(SoccerUtilities.GetSaveGamePath());
    }

    // ---- customisation ----

    private Sprite[] homeKits = Sprites("home", 32), awayKits = Sprites("away", 32), costumes = Sprites("costume", 9),
        costumeHeads = Sprites("costumeHead", 9), faces = Sprites("face", 5), hairs = Sprites("hair", 5);

    // The scene's CustomizationController with its sprites; the costume SUIT leaves the head uncovered.
    private CustomizationController BuildCustomization()
    {
        CustomizationController controller = new GameObject("CustomizationController").AddComponent<CustomizationController>();
        // The arrays belong to this test's instance, so this null stays within the test. With it,
        // the suit test expects the face on the head and the hair shown.
        costumeHeads[(int)CustomizationController.Outfit.SUIT] = null;
        // The field names are those the controller declares; the costume bodies go to outfitBodies
        // and their heads to outfitHeads.
        Set(controller, "homeKits", homeKits);
        Set(controller, "awayKits", awayKits);
        Set(controller, "outfitBodies", costumes);
        Set(controller, "outfitHeads", costumeHeads);
        Set(controller, "faces", faces);
        Set(controller, "hairs", hairs);
        return controller;
    }

    // A player as the prefabs build one: its customizable parts are sprites below its PlayerAppearance.
    private static PlayerAppearance Player(PlayerAppearance.PlayerType type)
    {
        // One child per part, named after the enum value, which is the name Part looks up later.
        GameObject go = new GameObject("Player");
        PlayerAppearance appearance = go.AddComponent<PlayerAppearance>();
        appearance.playerType = type;
        foreach (CustomizableType part in new[] { CustomizableType.BODY, CustomizableType.HEAD, CustomizableType.HAIR })
        {
            GameObject child = Child(go, part.ToString());
            child.AddComponent<SpriteRenderer>();
            // The part's type tells the controller which sprite, kit, head or hair, goes on this
            // child.
            child.AddComponent<CustomizablePart>().type = part;
        }
        return appearance;
    }

    private static SpriteRenderer Part(PlayerAppearance player, CustomizableType part)
    {
        // If the named child was not built, Find returns null and GetComponent throws a
        // NullReferenceException.
        return player.transform.Find(part.ToString()).GetComponent<SpriteRenderer>();
    }

    // As LevelController.Start picks the opponents' kit against the own team's home kit, then dresses everyone.
    private static void DressAsTheLevelDoes(CustomizationController controller, int playerTeam, int enemyTeam)
    {
        controller.SetMyTeamOutfit(CustomizationController.Outfit.DEFAULT);
        // A true cell means the two teams' home kits clash. BRA against COL reads cell (0, 13),
        // which is true here, so the opponents wear SECOND and get awayKits[13]; BRA against GER
        // reads (0, 1), which is false, so they keep homeKits[1].
        bool clash = controller.TrikotTable.GetValue(playerTeam - 1, enemyTeam - 1);
        controller.SetEnemyTeamOutfit(clash ? CustomizationController.Outfit.SECOND : CustomizationController.Outfit.DEFAULT);
        controller.ApplyAppeareanceToAllPlayers(playerTeam, enemyTeam, false);
    }

    [Fact]
    public void TheLevelDressesBothTeamsAndTheOpponentsChangeAClashingKit()
    {
        CustomizationController controller = BuildCustomization();
        PlayerAppearance own = Player(PlayerAppearance.PlayerType.NORMAL);
        PlayerAppearance opponent = Player(PlayerAppearance.PlayerType.NPC_NORMAL);

        DressAsTheLevelDoes(controller, BRA, COL); // both play in yellow
        Assert.Same(homeKits[BRA - 1], Part(own, CustomizableType.BODY).sprite);
        Assert.Same(awayKits[COL - 1], Part(opponent, CustomizableType.BODY).sprite);
        // Own players and opponents get different faces: the first and the second entry.
        Assert.Same(faces[0], Part(own, CustomizableType.HEAD).sprite);
        Assert.Same(faces[1], Part(opponent, CustomizableType.HEAD).sprite);

        // The same players are dressed again. The own kit does not change, and only the opponents'
        // kit follows the clash cell.
        DressAsTheLevelDoes(controller, BRA, GER); // yellow against white
        Assert.Same(homeKits[BRA - 1], Part(own, CustomizableType.BODY).sprite);
        Assert.Same(homeKits[GER - 1], Part(opponent, CustomizableType.BODY).sprite);
    }

    [Fact]
    public void SwipingToAnOutfitDressesTheOwnTeamAndACostumeHeadHidesTheHair()
    {
        // The game runs first because the shop buttons and ReapplyCurrentTeam read its current
        // team; with GER, that team's home kit is homeKits[1].
        GameController gc = StartGame(null);
        gc.currentTeam = GER;
        CustomizationController controller = BuildCustomization();
        PlayerAppearance own = Player(PlayerAppearance.PlayerType.NORMAL);
        PlayerAppearance opponent = Player(PlayerAppearance.PlayerType.NPC_NORMAL);
        // Each shop button holds a single outfit in a private field.
        JerseyShopButton pumpkin = new GameObject("JerseyShopButton").AddComponent<JerseyShopButton>();
        Set(pumpkin, "outfit", CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN);
        JerseyShopButton suit = new GameObject("JerseyShopButton").AddComponent<JerseyShopButton>();
        Set(suit, "outfit", CustomizationController.Outfit.SUIT);

        pumpkin.OnButtonSwipeSelected();
        Assert.Equal(CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN, controller.myTeamOutfit);
        Assert.Same(costumes[(int)CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN], Part(own, CustomizableType.BODY).sprite);
        Assert.Same(costumeHeads[(int)CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN], Part(own, CustomizableType.HEAD).sprite);
        Assert.False(Part(own, CustomizableType.HAIR).enabled);
        // The opponent is never dressed in this test, so its body keeps the null sprite it was
        // built with.
        Assert.Null(Part(opponent, CustomizableType.BODY).sprite);

        // The suit's head entry is null, so the head falls back to the first face and the hair
        // shows again.
        suit.OnButtonSwipeSelected();
        Assert.Same(costumes[(int)CustomizationController.Outfit.SUIT], Part(own, CustomizableType.BODY).sprite);
        Assert.Same(faces[0], Part(own, CustomizableType.HEAD).sprite);
        Assert.True(Part(own, CustomizableType.HAIR).enabled);

        controller.ReapplyCurrentTeam(false); // back in the team selection: the team's home kit
        Assert.Same(homeKits[GER - 1], Part(own, CustomizableType.BODY).sprite);
    }

    // ---- tutorials ----

    // A menu scene (the shop teaser's) whose controller holds the tutorial popup among its popups.
    private static void BuildMenuWithTutorialPopup()
    {
        // The scene's camera, tagged as the main one. The popup and the coin display are made
        // through Host.Prefab and handed to the controller as prefab references.
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject tutorialPopup = Host.Prefab(() =>
        {
            GameObject popup = new GameObject("PopupTutorial");
            popup.AddComponent<TweenScale>();
            popup.AddComponent<PopupBase2>();
            popup.AddComponent<TutorialPopup>();
            return popup;
        });
        GameObject guiHolder = Host.Prefab(() =>
        {
            GameObject holder = new GameObject("MenuConsistentGUIHolder");
            Child(holder, "CupDisplay");
            // The nested calls build the chain CoinDisplay, CoinDisplayLeftPartHolder,
            // CoinDisplayLeftPart, CoinPlus; the plus button and its ButtonA child sit at its end.
            GameObject plus = Child(Child(Child(Child(holder, "CoinDisplay"), "CoinDisplayLeftPartHolder"), "CoinDisplayLeftPart"), "CoinPlus");
            plus.AddComponent<SpriteRenderer>();
            plus.AddComponent<PurchasePlusButton>();
            Child(plus, "ButtonA").AddComponent<SpriteRenderer>();
            return holder;
        });
        GameObject menu = new GameObject("PopupTeaserController");
        foreach (string button in new[] { "ButtonYes", "ButtonNo" })
        {
            // The second pass reuses the Panel and Buttons made by the first, so ButtonYes and
            // ButtonNo are siblings.
            GameObject go = Child(Child(Child(menu, "Panel"), "Buttons"), button);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<PopupShopButtonNo>();
        }
        PopupTeaserController controller = menu.AddComponent<PopupTeaserController>();
        Set(controller, "menuConsistentGUIHolderPrefab", guiHolder);
        Set(controller, "popupTutorialPrefab", tutorialPopup);
        // A separate object that the test finds by its type to show the tutorial.
        new GameObject("Tutorial_Heavy").AddComponent<Tutorial_Heavy>();
    }

    private static void Wait(float seconds)
    {
        // Steps in 0.02 s frames until the summed time reaches the given seconds: Wait(0.04f)
        // makes two steps and Wait(1.5f) makes about 75.
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            Host.Step(0.02f);
        }
    }

    [Fact]
    public void ATutorialIsShownOnlyOnceAndTheSaveGameRemembersIt()
    {
        StartGame(null);
        // The popup screen is scene 1, loaded on top of the started game; after two frames, its
        // controller holds an instance of the tutorial popup that is still hidden.
        Host.RegisterScene("ShopPopupScreen", 1, BuildMenuWithTutorialPopup);
        Application.LoadLevel("ShopPopupScreen");
        Wait(0.04f);
        GameObject popup = MenuControllerParent.currentMenuController.GetPopupInstance(MenuControllerParent.MenuPopup.TUTORIAL);
        Assert.False(popup.activeSelf);

        UnityEngine.Object.FindObjectOfType<Tutorial_Heavy>().ShowTutorial();
        Assert.True(popup.activeSelf);
        // The wait lets the popup finish opening. buttonsAllowed is set back to true so that the
        // Escape below can close it.
        Wait(1.5f);
        ButtonBase.buttonsAllowed = true;
        // The key is held across one step and then released, so the press falls within a frame.
        Host.Key(KeyCode.Escape, true); // the player closes it
        Host.Step(0.02f);
        Host.Key(KeyCode.Escape, false);
        Wait(1.5f);
        Assert.False(popup.activeSelf);

        // A second request shows nothing, and the count read back from disk is 1.
        UnityEngine.Object.FindObjectOfType<Tutorial_Heavy>().ShowTutorial();
        Assert.False(popup.activeSelf);
        Assert.Equal(1, SavedGame().tutorialData.Find(t => t.id == "Tutorial_Heavy").timesShowed);
    }

    // ---- downloaded settings ----

    private const string DownloadableContent =
        "<downloadable_content>" +
        "<interstitialInformation><admob_weight>3</admob_weight><chartboost_weight>5</chartboost_weight><show_after_level_value>4</show_after_level_value></interstitialInformation>" +
        "<offerwallInformation><supersonic_weight>2</supersonic_weight><sponsorpay_weigth>7</sponsorpay_weigth></offerwallInformation>" +
        "</downloadable_content>";

    [Fact]
    public void DownloadedSettingsReachTheInterstitialWeightsAndTheSaveGame()
    {
        // The settings file goes into the test's data folder and is passed as a file URI, so the
        // web controller loads it as a download.
        string file = Path.Combine(dataFolder, "downloadable_content.xml");
        File.WriteAllText(file, DownloadableContent);
        StartGame(new Uri(file).AbsoluteUri);
        Host.Step(0.02f);

        // The backend data holds the weights as strings, while the save holds the same values as
        // ints.
        Assert.Equal("3", InterstitialManager.Instance.GetBackendData("DefaultInterstitial")["Admob.weight"]);
        Assert.Equal("5", InterstitialManager.Instance.GetBackendData("DefaultInterstitial")["ChartBoost.weight"]);
        Assert.Equal(4, InterstitialController.showAfterLevelValue);
        // Of the two offerwall weights, 7 is checked in the currency manager's data and 2 only in
        // the save.
        Assert.Equal("7", VirtualCurrencyManager.Instance.GetBackendData("DefaultVirtualCurrency")["Sponsorpay.weight"]);
        SaveDataContainer saved = SavedGame();
        Assert.Equal(3, saved.interstitialInformationData.admob_weight);
        Assert.Equal(5, saved.interstitialInformationData.chartboost_weight);
        Assert.Equal(4, saved.interstitialInformationData.show_after_level_value);
        Assert.Equal(2, saved.offerwallInformationData.supersonic_weight);
    }

    [Fact]
    public void AFailedDownloadKeepsTheSavedSettings()
    {
        // A save written before the start, with 6, 2 and 3, stands for settings from an earlier
        // download.
        SaveDataContainer earlier = new SaveDataContainer();
        earlier.interstitialInformationData = new InterstitialInformation();
        earlier.interstitialInformationData.admob_weight = 6;
        earlier.interstitialInformationData.chartboost_weight = 2;
        earlier.interstitialInformationData.show_after_level_value = 3;
        SaveDataController.Instance.Save(earlier, SoccerUtilities.GetSaveGamePath());

        // The URI names a file that does not exist, so the download fails and the statics must
        // come from the save.
        StartGame(new Uri(Path.Combine(dataFolder, "missing.xml")).AbsoluteUri);
        Host.Step(0.02f);

        Assert.Equal(6, InterstitialController.weightAdmob);
        Assert.Equal(2, InterstitialController.weightChartboost);
        Assert.Equal(3, InterstitialController.showAfterLevelValue);
        Assert.Equal(6, SavedGame().interstitialInformationData.admob_weight);
    }

    // ---- strings ----

    [Fact]
    public void TheGameLoadsTheEnglishStringsForThisMachinesLocaleAndEveryKeyTheCodeNames()
    {
        StartGame(null); // Platform answers en_US here: no en_US file, so en

        Assert.Equal("Germany", Language.Get("T_TEAM_GER"));
        // Each public field of Strings holds a key; GetValue(null) reads it because the fields are
        // static. An answer equal to the key counts as a missing string.
        foreach (FieldInfo key in typeof(Strings).GetFields())
        {
            string name = (string)key.GetValue(null);
            Assert.NotEqual(name, Language.Get(name));
        }
    }

    [Fact]
    public void ALocaleLoadsItsLanguagesStringsAndOtherwiseFallsBackToEnglish()
    {
        // A resource folder of the test's own, which Host.AddResourceFolder makes visible to
        // Language.Load next to the game's resources.
        string resources = Path.Combine(dataFolder, "Resources");
        Directory.CreateDirectory(Path.Combine(resources, "Data/Languages/Strings"));
        // A key named twice (its later line counts) leaves the lines after it loaded.
        File.WriteAllText(Path.Combine(resources, "Data/Languages/Strings/de.txt"),
            "\"T_BACK\" = \"Zuruck\"\n\"T_BACK\" = \"Zur\\u00fcck\"\n\"T_FREE\" = \"Gratis\"\n");
        Host.AddResourceFolder(resources);

        // The de_AT locale has no file of its own, so de.txt is used. Of its two T_BACK lines, the
        // later one, the one with the umlaut, is the one kept.
        Language.Load("Data/Languages/Strings", new Locale("de", "AT"));
        Assert.Equal("Zur\u00fcck", Language.Get("T_BACK"));
        Assert.Equal("Gratis", Language.Get("T_FREE"));

        // The fr_FR locale has no file at all, so the English string is used.
        Language.Load("Data/Languages/Strings", new Locale("fr", "FR"));
        Assert.Equal("Back", Language.Get("T_BACK"));
    }
}
