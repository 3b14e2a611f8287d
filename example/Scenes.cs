// The game's scenes, built in code as Unity would load them from the scene files: each with the objects, names,
// child paths, tags, layers and serialized values that the scripts look up, and the prefabs that they instantiate.
// Art is a blank placeholder. Build indices: MainMenu 0 (it holds the GameController), LoadingScreen 1,
// ShopPopupScreen 2, then every level that CupTimeScript knows, chapter by chapter.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Kit;

namespace Example
{
    /// <summary>
    /// Registers every scene under a name and build index, each with a method that makes its
    /// objects. Also lists the level names that both the registration and the build indices come
    /// from.
    /// </summary>
    public static class Scenes
    {
        // The levels of CupTimeScript: chapters 1 to 10 of ten levels each, chapter 1 with an eleventh.
        public static IEnumerable<string> Levels()
        {
            // Chapter 1 runs to eleven levels and the other nine chapters to ten, so the sequence
            // yields 11 + 9 × 10 = 101 names, in chapter order and then level order.
            for (int chapter = 1; chapter <= 10; chapter++)
            {
                for (int level = 1; level <= (chapter == 1 ? 11 : 10); level++)
                {
                    // The names are built by concatenation, for example chapter 3, level 7 gives
                    // "Chapter_3_Level_7"; these strings are the scene names the levels are
                    // registered under.
                    yield return "Chapter_" + chapter + "_Level_" + level;
                }
            }
        }

        public static void Register()
        {
            // MainMenu has to stay at index 0, since its builder also makes the GameController
            // object that the other scenes rely on.
            Host.RegisterScene("MainMenu", 0, MainMenu);
            Host.RegisterScene("LoadingScreen", 1, () => Obj("LoadingScreen").AddComponent<LoadingScreen>());
            Host.RegisterScene("ShopPopupScreen", 2, ShopPopupScreen);
            // The levels follow the three fixed scenes. Chapter_1_Level_1 gets index 3 and
            // Chapter_1_Level_11 gets 13, so Chapter_2_Level_1 is 14 and the last level,
            // Chapter_10_Level_10, is 103.
            int index = 3;
            foreach (string level in Levels())
            {
                // Every level scene shares the same builder, and the post-increment hands out each
                // index once, in the order Levels yields the names.
                Host.RegisterScene(level, index++, Level.Build);
            }
        }

        // ---- the persistent part, made by the GameController of the first scene ----

        private static void GameControllerObject()
        {
            // The object sits at z -8.62, in front of the other objects placed near z 0.
            GameObject go = Obj("GameController", null, 0f, 0f, -8.62f);
            go.AddComponent<SpriteRenderer>().sprite = Blank(1780, 1000);
            // The sprite still gives the object a 1780 by 1000 extent, but the renderer is turned
            // off, so nothing of it is drawn.
            go.renderer.enabled = false;
            GameController gc = go.AddComponent<GameController>();
            go.AddComponent<OverlayController>();
            // The overlay fills the screen; its Start subscribes GameController.OnResize before anything raises it.
            go.AddComponent<ScaleToScreenWidth>();
            go.AddComponent<CupTimeScript>();
            // Declared in GoogleHighscoreSync.cs; nothing adds it by code, the level's finish reports to it.
            go.AddComponent<HighscoreController>();
            // The counts match the data further down: 32 home and 32 away kits, one pair for each
            // of the 32 TeamIds, and 9 outfit bodies and heads, one for each entry of Jerseys.
            Add<CustomizationController>(go, "homeKits", Blanks(32), "awayKits", Blanks(32), "outfitBodies", Blanks(9),
                "outfitHeads", Blanks(9), "faces", Blanks(5), "hairs", Blanks(5));
            // The downloadable settings are read from the data folder: a missing file keeps the saved values.
            string url = "file://" + System.IO.Path.Combine(Application.persistentDataPath, "downloadable_content.xml");
            // Add returns the component it made, so the new LoadFromWebController is handed
            // straight into the GameController's field, and the URL is stored before that.
            Set(gc, "loadFromWebController", Add<LoadFromWebController>(go, "downloadableContentUrl", url));
            Set(gc, "interstitialController", go.AddComponent<InterstitialController>());
            Set(gc, "virtualCurrencyController", go.AddComponent<VirtualCurrencyController>());
            Set(gc, "socialGamingController", go.AddComponent<SocialGamingController>());
            // These three are prefabs built through Host.Prefab, not live objects; the
            // GameController is handed them and keeps them as its instantiatedOnStart list.
            Set(gc, "instantiatedOnStart", new[]
            {
                // The stick aims the faster the further it is pushed.
                Host.Prefab(() => Add<InputController>(Obj("InputController"), "gamepadSmoothCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f))).gameObject),
                Host.Prefab(FadePrefab),
                Host.Prefab(() => Obj("Cursor").AddComponent<Cursor>().gameObject)
            });
            // This second list is kept separately under instantiatedOnStartAsChild, which holds
            // the achievements controller and the loading spinner.
            Set(gc, "instantiatedOnStartAsChild", new[]
            {
                Host.Prefab(() => Obj("AchievementsController").AddComponent<AchievementsController>().gameObject),
                Host.Prefab(() => Img("SpinnerDisplayLoading", null, 0f, 0f).AddComponent<SpinnerDisplayLoading>().gameObject)
            });
        }

        private static GameObject FadePrefab()
        {
            GameObject fade = Obj("Fade");
            fade.AddComponent<Fade>();
            // The 40 by 25 overlay is far larger than the 18-unit-wide carousels and the 12 by 8
            // popups, so it covers the whole view.
            GameObject overlay = Img("Overlay", fade.transform, 0f, 0f, 40f, 25f);
            // The tween runs alpha from 0 to 1, while the shop teaser's own overlay below stops at
            // 0.6.
            Add<TweenAlphaSprite>(overlay, "from", 0f, "to", 1f);
            return fade;
        }

        // ---- the main menu ----

        private static readonly string[] TeamIds =
        {
            "BRA", "GER", "ARG", "ITA", "ENG", "FRA", "NED", "ESP", "POR", "USA", "RUS", "JPN", "CHI", "COL", "URU", "ECU",
            "BEL", "GRE", "CRO", "SUI", "MEX", "CRC", "HON", "AUS", "KOR", "ALG", "GHA", "CMR", "NGA", "CIV", "IRN", "BHI"
        };

        // The jersey carousel, the free home kit in the middle (item 4, where the menu scrolls it).
        private static readonly CustomizationController.Outfit[] Jerseys =
        {
            CustomizationController.Outfit.HAWAII, CustomizationController.Outfit.SUIT, CustomizationController.Outfit.BUNNY,
            CustomizationController.Outfit.SECOND, CustomizationController.Outfit.DEFAULT, CustomizationController.Outfit.OKTOBERFEST,
            CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN, CustomizationController.Outfit.HELLOWEEN_MUMMY,
            CustomizationController.Outfit.HELLOWEEN_SKELETON
        };

        // Cups needed to open each chapter: LevelController's unlock barriers, and a guess for the tenth.
        private static readonly int[] ChapterCups = { 0, 20, 40, 70, 100, 130, 160, 190, 220, 250 };

        private static void MainMenu()
        {
            // The persistent objects are made first, so the GameController object is built before
            // the menu's camera and controllers.
            GameControllerObject();
            Cam("Camera", null, true, 0f, "MainCamera").gameObject.AddComponent<ScreenInfo>();
            Obj("RequestAnalyticsPermission").AddComponent<RequestAnalyticsPermissionOnSceneStart>();

            GameObject menu = Obj("MenuController");
            menu.AddComponent<Animator>();
            MenuController mc = menu.AddComponent<MenuController>();
            Transform m = menu.transform;
            // Each scene that calls MenuPopups gets its own GuiHolder prefab, built by the same
            // method; here no layer is given, so the popups use the default layer 0.
            MenuPopups(mc, Host.Prefab(GuiHolder));
            // The menu music: a blank clip of two minutes, which the music and sound toggles act on.
            Set(mc, "backgroundMusic", AudioClip.Create("MenuMusic", 44100 * 120, 2, 44100, false, false));
            Set(mc, "socialCubeItems", new[] { SocialItem("facebook"), SocialItem("twitter") });
            // The holder is made at the scene root, not under the menu, and FollowPosition ties it
            // to a target placed under the menu at the same offset (0, -1).
            GameObject holder = Obj("PlayerHolder", null, 0f, -1f);
            Add<FollowPosition>(holder, "targetGameObject", Obj("PlayerHolderTarget", m, 0f, -1f));
            Set(mc, "playerHolder", holder);
            // The player prefab is dressed as a NORMAL player, the same way the shop teaser's
            // player is dressed.
            Set(mc, "playerMenuPrefab", Host.Prefab(() =>
            {
                GameObject p = Obj("PlayerMenu");
                p.AddComponent<PositioningPlayerInMenu>();
                Dress(p, PlayerAppearance.PlayerType.NORMAL);
                return p;
            }));

            Transform main = Obj("MainMenuPanel", m).transform;
            // Each panel starts inactive; nothing in this method turns one on.
            main.gameObject.SetActive(false);
            Touchable<ButtonMainMenuPlay>("ButtonPlay", main, 0f, -1f, 3f, 1.5f);
            Touchable<ButtonOpenOptionMenu>("ButtonOptions", main, -7f, -4f);
            Touchable<ButtonMainMenuFacebook>("ButtonFacebook", main, -7f, 4f);
            // The highscore button and the social cube each sit under a holder object that carries
            // the position, while the button itself stays at the holder's local origin.
            Touchable<ButtonLocalHighscore>("ButtonLocalHighscore", Obj("ButtonLocalHighscore", main, 7f, -4f).transform, 0f, 0f);
            Touchable<ButtonGoogleSignIn>("ButtonGPGSLogin", main, 4.5f, -4f);
            SocialCube cube = Touchable<SocialCube>("SocialCube", Obj("ButtonHolder_SocialCube", main, 7f, 4f).transform, 0f, 0f);
            Transform rotation = Obj("RotationHolder", cube.transform).transform;
            // The cube's four icons are stacked at the same point under RotationHolder, so only
            // the rotation of that holder separates them.
            for (int i = 0; i < 4; i++)
            {
                Img("Icon_" + i, rotation, 0f, 0f);
            }
            // This runs only after every button of the panel has been made.
            Neighbours(main);

            Transform team = Obj("TeamSelectionPanel", m).transform;
            team.gameObject.SetActive(false);
            Touchable<ButtonBack>("ButtonBack", team, -7f, 4f);
            Touchable<ButtonTeamSelectionPlay>("ButtonPlay", team, 7f, -4f);
            // The flag carousel sits at y 2.5 with items 3 units apart. Item i carries TeamIds[i]
            // as its id, so item 0 is "BRA" and item 31 is "BHI".
            Carousel<ScrollSelectionTeamFlags>("TeamFlags", team, 2.5f, TeamIds.Length, 3f, (item, i) =>
            {
                Add<SwipeSelectionItem>(item, "itemId", TeamIds[i]);
                item.AddComponent<BoxCollider2D>();
                item.AddComponent<TeamSelectionFlag>();
            });
            Text("TeamName", team, 0f, 1.5f).gameObject.AddComponent<TeamSelectionTextDisplay>();
            // The jersey carousel sits at y -2 with items 2.6 units apart. Each item holds one
            // shop button, whose outfit is Jerseys[i].
            Carousel<ScrollSelectionJersey>("ScrollJerseys", team, -2f, Jerseys.Length, 2.6f, (item, i) =>
            {
                JerseyShopButton b = Touchable<JerseyShopButton>("JerseyShopButton", item.transform, 0f, 0f, 2f, 2f);
                Set(b, "outfit", Jerseys[i]);
                // Bought for every team, all but the team's own second jersey.
                Set(b, "shared", Jerseys[i] != CustomizationController.Outfit.SECOND);
                Set(b, "spriteNotBought", Blank(200, 200));
                Set(b, "spriteBought", Blank(200, 200));
                Text("CoinText", b.transform, 0f, -0.8f);
                Img("CoinIcon", b.transform, -0.8f, -0.8f, 0.3f, 0.3f);
                Img("Tick", b.transform, 0.8f, 0.8f, 0.3f, 0.3f);
                Img("ShopOutfit", b.transform, 0f, 0f, 1.5f, 1.5f);
            });

            Transform chapters = Obj("ChapterSelectionPanel", m).transform;
            chapters.gameObject.SetActive(false);
            BackAndHighscoreButtons(chapters);
            Touchable<ButtonLocalHighscore>("ButtonLocalHighscore", Obj("ButtonLocalHighscore", chapters, 7f, 4f).transform, 0f, 0f);
            Touchable<ButtonChapterSelectionPlay>("ButtonPlay", chapters, 7f, -4f);
            Carousel<ScrollSelectionChapterPanels>("ChapterSelection", chapters, 0f, 10, 6f, (item, i) =>
            {
                // The item is renamed from the carousel's default "ChapterSelectionItem" + i to a
                // 1-based name, so item 0 becomes "Chapter1" and carries myChapter 1.
                item.name = "Chapter" + (i + 1);
                Add<SwipeSelectionItemChapterSelection>(item, "myChapter", i + 1);
                item.AddComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
                // The barrier is read at the 0-based index, so Chapter3 needs ChapterCups[2],
                // which is 40 cups.
                Add<ChapterSelectionItems>(item, "cupsToUnlockChapter", ChapterCups[i]);
                Text("TextCupNumbers", Obj("Lock", item.transform).transform);
                Text("TextCupNumbers", Obj("CupDisplay", item.transform).transform);
                // The unlock clip, played when the chapter's script enables the animator: the lock opens and goes.
                item.AddComponent<Animator>().enabled = false;
                // The events fire at 0.3 s, 0.6 s and 1 s: first the sound, then the lock is
                // hidden and the cup display shown together, and last the animator is switched off
                // again.
                item.AddComponent<ClipEvents>().events = new[]
                {
                    ClipEvents.E("Start", null, 0.3f, "PlayUnlockSound"),
                    ClipEvents.Shown("Start", null, 0.6f, "Lock", false),
                    ClipEvents.Shown("Start", null, 0.6f, "CupDisplay", true),
                    ClipEvents.E("Start", null, 1f, "DisableAnimator")
                };
            });
            Text("ChapterTitle", chapters, 0f, 3.5f).gameObject.AddComponent<ChapterSelectionTextDisplay>();
            // A point a chapter; the unlocked chapter's point plays its clip, which ends the unlock.
            GameObject points = Obj("ChapterSelectionPoints", chapters, 0f, -3.5f);
            // The ten points are spaced 0.5 apart from x -2.25, so Point1 is at -2.25, Point10 at
            // 2.25, and the row is centred on its holder.
            for (int i = 0; i < 10; i++)
            {
                GameObject point = Img("Point" + (i + 1), points.transform, -2.25f + 0.5f * i, 0f, 0.3f, 0.3f);
                Obj("FX_Lightrays", point.transform);
                // Each animator starts disabled, so a point's clip, which ends by disabling the
                // animator, plays only when something enables it.
                point.AddComponent<Animator>().enabled = false;
                point.AddComponent<ChapterSelectionPointsUnlock>();
                point.AddComponent<ClipEvents>().events = new[] { ClipEvents.E("Start", null, 1f, "DisableAnimator") };
            }
            points.AddComponent<ChapterSelectionPoints>();

            Transform levels = Obj("LevelSelectionPanel", m).transform;
            levels.gameObject.SetActive(false);
            BackAndHighscoreButtons(levels);
            Touchable<ButtonLocalHighscore>("ButtonLocalHighscore", Obj("ButtonLocalHighscore", levels, 7f, 4f).transform, 0f, 0f);
            Transform buttons = Obj("LevelButtons", levels).transform;
            for (int i = 0; i < 10; i++)
            {
                // The buttons form a grid of 5 columns at x -6, -3, 0, 3 and 6, with a top row at
                // y 1.5 and a bottom row at y -1.5. For example, i = 7 gives ButtonLevel_8 at (0,
                // -1.5).
                ButtonLevelSelection b = Touchable<ButtonLevelSelection>("ButtonLevel_" + (i + 1), buttons, -6f + 3f * (i % 5), i < 5 ? 1.5f : -1.5f, 2f, 2f);
                // The level number is 1-based, while the chapter is not stored on the button.
                Set(b, "level", i + 1);
                Transform cups = Obj("CupHolder", b.transform, 0f, -0.7f).transform;
                for (int c = 1; c <= 3; c++)
                {
                    // The three cup images sit at x -0.6, 0 and 0.6 under a holder 0.7 below the
                    // button's centre.
                    Img("Cup_" + c, cups, -0.6f + 0.6f * (c - 1), 0f, 0.4f, 0.4f);
                }
                Text("LabelNumber", b.transform);
                // The locked image covers the whole 2 by 2 button.
                Img("Locked Button", b.transform, 0f, 0f, 2f, 2f);
            }
            Neighbours(levels);
        }

        private static void BackAndHighscoreButtons(Transform panel)
        {
            // The back button and its highscore button share a holder at (-7, 4), with the
            // highscore button 1.2 below it.
            Transform back = Obj("ButtonBack", panel, -7f, 4f).transform;
            Touchable<ButtonBack>("ButtonBack", back, 0f, 0f);
            Touchable<ButtonLocalHighscore>("ButtonLocalHighscore", Obj("ButtonLocalHighscore", back, 0f, -1.2f).transform, 0f, 0f);
        }

        private static SocialCube.SocialCubeItem SocialItem(string id)
        {
            return new SocialCube.SocialCubeItem { id = id, url = "https://example.com/" + id, selectedIcon = Blank(), unselectedIcon = Blank() };
        }

        // A swipe carousel of count items spaced by offset, the middle one selected; fill adds each item's parts.
        // Its kinematic body takes the pointer messages of its items' colliders too: touches swipe it or click it.
        public static T Carousel<T>(string name, Transform parent, float y, int count, float offset, Action<GameObject, int> fill) where T : ScrollSelection
        {
            // The carousel object is placed at x 0, so only y is chosen by the caller.
            GameObject go = Obj(name, parent, 0f, y);
            // The body is kinematic, so physics does not move it and the scroll script stays in
            // charge of its position.
            go.AddComponent<Rigidbody2D>().isKinematic = true;
            // 18 by 2.5 is the default touch area; Lines below changes it for the vertical lists.
            go.AddComponent<BoxCollider2D>().size = new Vector2(18f, 2.5f);
            List<GameObject> items = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                // Items are all created at the local origin with a size of 2 by 2; it is up to the
                // ScrollSelection to spread them by anchorOffset.
                GameObject item = Img(name + "Item" + i, go.transform, 0f, 0f, 2f, 2f);
                // fill can rename the item or add components to it, and it runs before the item is
                // added to the list.
                fill(item, i);
                items.Add(item);
            }
            // The ScrollSelection component is added last, once the list holds every item, and it
            // is returned so callers can set more fields or pass it on.
            return Add<T>(go, "selectionItems", items, "anchorOffset", offset, "useScaleMiddleObject", true);
        }

        // A player as the customisation dresses it: body, head and hair.
        public static PlayerAppearance Dress(GameObject player, PlayerAppearance.PlayerType type)
        {
            // A new PlayerAppearance is added on each call, so Dress is meant for an object that
            // does not already have one.
            PlayerAppearance appearance = player.AddComponent<PlayerAppearance>();
            appearance.playerType = type;
            string[] parts = { "Body", "Head", "Hair" };
            CustomizableType[] types = { CustomizableType.BODY, CustomizableType.HEAD, CustomizableType.HAIR };
            for (int i = 0; i < parts.Length; i++)
            {
                // The parts stack upward 0.6 apart, so Body is at y 0, Head at 0.6 and Hair at
                // 1.2, each tagged with the matching CustomizableType at the same index.
                Img(parts[i], player.transform, 0f, 0.6f * i, 0.8f, 0.8f).AddComponent<CustomizablePart>().type = types[i];
            }
            return appearance;
        }

        // ---- popups, instantiated by the menu controllers ----

        // The popups of a menu controller, drawn on the given layer.
        public static void MenuPopups(MenuControllerParent controller, GameObject guiHolder, int layer = 0)
        {
            // This local wrapper builds each popup and then puts it on the caller's layer, so
            // every prefab this method makes uses that layer.
            Func<Func<GameObject>, GameObject> Prefab = build => Host.Prefab(() => OnLayer(build(), layer));
            Set(controller, "menuConsistentGUIHolderPrefab", guiHolder);
            Set(controller, "popupAnalyticsPrefab", Prefab(() => Popup<AnalyticsPopup>("PopupAnalytics", p =>
            {
                Touchable<ButtonAnalyticsYes>("ButtonYes", p, 2f, -2f);
                Touchable<ButtonAnalyticsNo>("ButtonNo", p, -2f, -2f);
                Touchable<ButtonAnalyticsPrivacyPolicy>("ButtonPrivacyPolicy", p, 0f, -3.5f);
            })));
            // Only two options prefabs are built, one with the vibration toggle and one without.
            // The touch and gamepad fields get the same two objects.
            GameObject options = Prefab(() => Options(true));
            GameObject optionsNoVib = Prefab(() => Options(false));
            Set(controller, "popupOptionsTouchPrefab", options);
            Set(controller, "popupOptionsTouchPrefabNoVib", optionsNoVib);
            Set(controller, "popupOptionsGamepadPrefab", options);
            Set(controller, "popupOptionsGamepadPrefabNoVib", optionsNoVib);
            Set(controller, "popupNotEnoughMoneyPrefab", Prefab(() => Popup<NEM_Script>("PopupNotEnoughMoney", p =>
            {
                Transform holder = Obj("ButtonHolder", p, 0f, 0f).transform;
                // The left package has a standard and a free variant, each with its own TextPreis,
                // while the right package has a single price text.
                NEM_package left = Touchable<NEM_package>("ButtonLeft", holder, -3f, 0f, 2.5f, 2.5f);
                Text("TextPreis", Obj("standard", left.transform).transform, 0f, -1f);
                Transform free = Obj("free", left.transform).transform;
                Img("img", free, 0f, 0f);
                Text("TextPreis", free, 0f, -1f);
                NEM_package right = Touchable<NEM_package>("ButtonRight", holder, 3f, 0f, 2.5f, 2.5f);
                Text("TextPreis", right.transform, 0f, -1f);
                Touchable<NEM_ShopButton>("ButtonShop", p, 0f, -3f);
                // The close button is pointed at the popup's PopupBase2, which Popup<T> has
                // already added before fill runs, so GetComponent finds it.
                Set(Touchable<NEM_Close>("ButtonClose", p, 5.5f, 3.5f), "myPopup", p.GetComponent<PopupBase2>());
            })));
            Set(controller, "popupCoinShopPanelPrefab", Prefab(() => Popup<PopupBase2>("PopupCoinShop", popup =>
            {
                // In front of the menu: the controller instantiates this popup at the origin.
                Transform p = Obj("CoinShop", popup, 0f, 0f, -2f).transform;
                p.gameObject.AddComponent<CoinShopScript>();
                // Item ids: 0-3 coin packs, 4 remove ads, 5 like us, 6 offerwall, in the order of ShopItemPoints' points.
                string[] ids = { "0", "1", "5", "6", "2", "3", "4" };
                // The shop carousel has one item per id, at a spacing of 2.2, and item i carries
                // ids[i] as its itemId.
                ScrollSelectionCoinShop shop = Carousel<ScrollSelectionCoinShop>("CoinShopItems", p, 0f, ids.Length, 2.2f, (item, i) =>
                {
                    Add<SwipeSelectionItem>(item, "itemId", ids[i]);
                    item.AddComponent<BoxCollider2D>();
                    Img("ItemBackground", item.transform, 0f, 0f, 2f, 2f);
                    Text("TextCoins", item.transform, 0f, 0.4f);
                    Add<TextSettingScript>(item, "textPreis", Text("TextPreis", item.transform, 0f, -0.6f).gameObject.AddComponent<TBLocaleAdjust>().gameObject);
                });
                // The item points and the shop refer to each other: the points are given the
                // carousel object, and the carousel is given the points component.
                Set(shop, "itemPoints", Add<ShopItemPoints>(Obj("ItemPoints", p, 0f, -2f), "coinShopScrollSelection", shop.gameObject,
                    "pointPrefab", Prefab(() => Img("Point", null, 0f, 0f, 0.2f, 0.2f))));
                Touchable<ButtonCShopRestore>("ButtonRestore", p, -4f, -3f);
                Touchable<Button_Facebook_CoinShop>("ButtonFacebook", p, 4f, -3f);
                Set(Touchable<ButtonCShopClose>("ButtonClose", p, 5.5f, 3.5f), "myPopup", popup.GetComponent<PopupBase2>());
            })));
            Set(controller, "popupSocialPrefab", Prefab(() => Popup<PopupBase2>("PopupSocial", p =>
            {
                Transform popup = Obj("Popup", p).transform;
                Touchable<ButtonSocialOnlineAchievements>("Button_0", popup, -2f, 0f);
                Touchable<ButtonSocialOnlineHighscore>("Button_1", popup, 2f, 0f);
                Set(Touchable<ButtonClosePopup>("ButtonClose", p, 5.5f, 3.5f), "myPopup", p.GetComponent<PopupBase2>());
            })));
            Set(controller, "popupHighscorePanelPrefab", Prefab(() => Popup<PopupBase2>("PopupHighscore", Highscores)));
            Set(controller, "popupGamepadInfoPrefab", Prefab(() => InfoPopup("Gamepad")));
            Set(controller, "popupKeyboardInfoPrefab", Prefab(() => InfoPopup("Keyboard")));
        }

        private static readonly string[] Achievements =
        {
            "ownrules", "fightbullies", "mindthegap", "newcomer", "hobbykicker", "amateurfootballer", "prosoccerplayer",
            "soccermaster", "soccerchampion", "soccercelebrity", "socceridol", "soccerking", "soccergod", "luckystrike",
            "99problems", "topscorer", "neat", "nice", "great", "awesome", "super", "wow", "impressive", "sensational",
            "heroic", "epic", "worldchampion", "universechampion"
        };

        // The records, a tab, and the achievements, the other tab; each a list that shows the lines inside the popup.
        private static void Highscores(Transform p)
        {
            // Thirteen lines a chapter, where the ingame menu scrolls to the current one: the title, the records of
            // the ten levels, the chapter's score, a blank line.
            Transform records = Obj("HighscorePanel", p).transform;
            Lines(Carousel<ScrollSelectionVertical>("HighscoreScrollHolder", records, 2.5f, 130, 0.6f, (item, i) =>
            {
                int chapter = i / 13 + 1;
                int line = i % 13;
                if (line == 0)
                {
                    Text("ChapterTitle", item.transform, -3f, 0f).gameObject.AddComponent<TBLocalize>().key = "T_LEVEL_PACK_TITLE_CUPS";
                    Text("ChapterNumber", item.transform, -1f, 0f, chapter.ToString());
                }
                else if (line <= 10)
                {
                    Add<HighscoreDisplay>(item, "chapterID", chapter, "levelID", line);
                    Text("LevelNumber", item.transform, -4f, 0f);
                    Transform time = Obj("TimeHolder", item.transform, -1f, 0f).transform;
                    foreach (string t in new[] { "MinutesText", "Doublepoint1", "SecondsText", "Doublepoint2", "MillisecondsText" })
                    {
                        // Only the two separators get a fixed ":" text; the minute, second and
                        // millisecond fields start out empty.
                        Text(t, time, 0f, 0f, t.StartsWith("Double") ? ":" : "");
                    }
                    Text("Score", item.transform, 1.5f, 0f);
                    for (int c = 1; c <= 3; c++)
                    {
                        // The three cups sit at x 3, 3.5 and 4, to the right of the score.
                        Img("Cup" + c, item.transform, 2.5f + 0.5f * c, 0f, 0.4f, 0.4f);
                    }
                }
                else if (line == 11)
                {
                    Text("ScoreLabel", item.transform, -3f, 0f).gameObject.AddComponent<TBLocalize>().key = "T_SCORE";
                    Add<CupScoreDisplay>(Text("ChapterScore", item.transform, 1.5f, 0f, "0").gameObject, "chapter", chapter);
                }
            }));
            Touchable<ButtonSocialOnlineHighscore>("ButtonHighscoreHSPopup", Obj("ButtonHighscore", records, 3f, 3.4f).transform, 0f, 0f);

            Transform achievements = Obj("AchievementPanel", p).transform;
            achievements.gameObject.SetActive(false);
            // The achievement list has one line per id, spaced 1.2 apart. Its panel starts
            // inactive, so the records tab is the one shown first.
            ScrollSelectionVertical list = Lines(Carousel<ScrollSelectionVertical>("AchievementScrollHolder", achievements, 2.5f, Achievements.Length, 1.2f, (item, i) =>
            {
                Add<AchievementScrollItem>(item, "itemID", Achievements[i], "achievedColor", Color.white, "unachievedColor", new Color(0.5f, 0.5f, 0.5f, 1f));
                Img("Box", item.transform, 0f, 0f, 10f, 1f);
                Img("AchievementIcon", item.transform, -4.3f, 0f, 0.8f, 0.8f);
                Text("AchievementTitleText", item.transform, -1f, 0.25f);
                Text("AchievementDescriptionText", item.transform, -1f, -0.25f);
                Text("AchievementProgressText", item.transform, 4f, 0f);
                Img("AchievementTick", item.transform, 4f, 0f, 0.5f, 0.5f);
            }));
            Add<AchievementScrollHolderScript>(list.gameObject, "iconSprites", Blanks(29));
            Touchable<ButtonSocialOnlineAchievements>("ButtonAchievementHSPopup", Obj("ButtonAchievementHolder", achievements, 3f, 3.4f).transform, 0f, 0f);

            // The two tabs mirror each other: each one activates its own panel and deactivates the
            // other.
            TabScript tab = Touchable<TabScript>("TabHighscore", p, -4.5f, 3.4f);
            Set(tab, "tabsToActivate", new[] { records.gameObject });
            Set(tab, "tabsToDeactivate", new[] { achievements.gameObject });
            tab = Touchable<TabScript>("TabAchievements", p, -3f, 3.4f);
            Set(tab, "tabsToActivate", new[] { achievements.gameObject });
            Set(tab, "tabsToDeactivate", new[] { records.gameObject });
            Set(Touchable<ButtonClosePopup>("ButtonClose", p, 5.5f, 3.5f), "myPopup", p.GetComponent<PopupBase2>());
        }

        // A list of lines, dragged up and down over its area below the top; the lines out of the popup are off.
        private static ScrollSelectionVertical Lines(ScrollSelectionVertical list)
        {
            // This takes the collider Carousel added and reshapes it.
            BoxCollider2D area = list.GetComponent<BoxCollider2D>();
            area.size = new Vector2(9f, 6.6f);
            // The area is 6.6 tall and centred 3 below the list's origin, so it spans y 0.3 to
            // -6.3. With the list at y 2.5 in the popup, that is 2.8 down to -3.8, which lies
            // inside the background's half height of 4.
            area.center = new Vector2(0f, -3f);
            Set(list, "useScaleMiddleObject", false);
            Set(list, "useDeactivateItemsAtBorder", true);
            // The deactivation borders, 0.1 and -6.1, lie just inside that area's edges.
            Set(list, "deactivateTopBorder", 0.1f);
            Set(list, "deactivateBottomBorder", -6.1f);
            Set(list, "anchorBorderOffsetBottom", 10f);
            return list;
        }

        // What a gamepad's or the keyboard's keys do: a picture, named by its caption.
        private static GameObject InfoPopup(string device)
        {
            // The same builder serves both devices; only the popup's name and its caption text
            // differ.
            return Popup<PopupBase2>("Popup" + device + "Info", p =>
            {
                Img("Picture", p, 0f, 0f, 8f, 5f);
                Text("Caption", p, 0f, 3.5f, device);
                Set(Touchable<ButtonClosePopup>("ButtonClose", p, 5.5f, 3.5f), "myPopup", p.GetComponent<PopupBase2>());
            });
        }

        // The options: music, sound and (where the device vibrates) vibration toggles, the info dialog, the gamepad's
        // and the keyboard's info popups, close.
        private static GameObject Options(bool vibration)
        {
            return Popup<PopupBase2>(vibration ? "PopupOptions" : "PopupOptionsNoVib", p =>
            {
                Transform popup = Obj("Popup", p).transform;
                Img("ToggleOff", Touchable<ButtonOptionsToggleMusic>("ButtonToggleMusic", popup, -3f, 0f).transform, 0f, 0f, 0.5f, 0.5f);
                Img("ToggleOff", Touchable<ButtonOptionsToggleSound>("ButtonToggleSound", popup, 0f, 0f).transform, 0f, 0f, 0.5f, 0.5f);
                // Without vibration, the row has only the music and sound toggles, at x -3 and 0.
                if (vibration)
                {
                    Img("ToggleOff", Touchable<ButtonOptionsToggleVibration>("ButtonToggleVibration", popup, 3f, 0f).transform, 0f, 0f, 0.5f, 0.5f);
                }
                Touchable<ButtonOptionsInfo>("ButtonInfo", popup, 0f, -2.5f);
                Touchable<ButtonOptionsGamepad>("ButtonGamepad", popup, -3f, -2.5f);
                Touchable<ButtonOptionsKeyboard>("ButtonKeyboard", popup, 3f, -2.5f);
                Set(Touchable<ButtonCloseOptionMenu>("ButtonClose", p, 5.5f, 3.5f), "myPopup", p.GetComponent<PopupBase2>());
            });
        }

        private static GameObject Popup<T>(string name, Action<Transform> fill) where T : PopupBase2
        {
            // Popups are made at z -5, in front of the menu objects near z 0.
            GameObject popup = Obj(name, null, 0f, 0f, -5f);
            // The tween starts from (0, 0, 1), so the popup scales up from zero width and height
            // over 0.25 s; its end value is not set here.
            TweenScale tween = popup.AddComponent<TweenScale>();
            tween.from = new Vector3(0f, 0f, 1f);
            tween.duration = 0.25f;
            popup.AddComponent<T>();
            // The background is 12 by 8, so the close buttons at (5.5, 3.5) fall 0.5 inside its
            // top right corner.
            Img("Background", popup.transform, 0f, 0f, 12f, 8f);
            // fill runs after T is added, so the callbacks can look up the popup's PopupBase2, and
            // before Neighbours, so the buttons made in fill already exist when it runs.
            fill(popup.transform);
            Neighbours(popup.transform);
            return popup;
        }

        // The coin and cup displays shown over the menus.
        private static GameObject GuiHolder()
        {
            GameObject holder = Obj("MenuConsistentGUIHolder");
            GameObject coins = Obj("CoinDisplay", holder.transform, -5f, 4.3f, -1f);
            // PositionFactor (0.2, 0.93) is handed to the coin display's Positioning component.
            Add<Positioning>(coins, "PositionFactor", new Vector2(0.2f, 0.93f));
            Transform left = Obj("CoinDisplayLeftPart", Obj("CoinDisplayLeftPartHolder", coins.transform).transform).transform;
            // The plus button is nested three holders deep under the coin display, with a small
            // "ButtonA" image just below it.
            Img("ButtonA", Touchable<PurchasePlusButton>("CoinPlus", left, -1f, 0f, 0.6f, 0.6f).transform, 0f, -0.4f, 0.3f, 0.3f);
            Text("CoinText", Obj("CoinDisplayRightPart", Obj("CoinDisplayRightPartHolder", coins.transform).transform).transform);
            coins.AddComponent<CoinDisplay>();
            GameObject cups = Obj("CupDisplay", holder.transform, 5f, 4.3f);
            Text("TextCupNumbers", cups.transform);
            cups.AddComponent<CupDisplay>();
            return holder;
        }

        // ---- the shop teaser shown between levels ----

        private static void ShopPopupScreen()
        {
            Cam("Camera", null, true, 0f, "MainCamera").gameObject.AddComponent<ScreenInfo>();
            // The player stands at (-4, -1), to the left of the panel content at x 2.
            GameObject player = Obj("PlayerInShop", null, -4f, -1f);
            Dress(player, PlayerAppearance.PlayerType.NORMAL);

            GameObject go = Obj("ShopTeaser");
            Transform panel = Obj("Panel", go.transform).transform;
            // Only the panel scales in from zero, while the overlay below fades separately.
            panel.gameObject.AddComponent<TweenScale>().from = new Vector3(0f, 0f, 1f);
            Transform content = Obj("Content", panel, 2f, 0f).transform;
            Text("PriceText", content, 0f, -1f);
            Img("CoinIcon", content, -1f, -1f, 0.4f, 0.4f);
            // The overlay fades only to 0.6 alpha, so the level behind it stays partly visible.
            Add<TweenAlphaSprite>(Img("Overlay", go.transform, 0f, 0f, 40f, 25f), "from", 0f, "to", 0.6f);
            PopupTeaserController controller = go.AddComponent<PopupTeaserController>();
            PopupShopTeaser teaser = Add<PopupShopTeaser>(go, "labelEnoughMoney", Text("LabelEnoughMoney", content, 0f, 1f).gameObject,
                "labelNotEnoughMoney", Text("LabelNotEnoughMoney", content, 0f, 1f).gameObject);
            Set(controller, "teaser", teaser);
            Transform buttons = Obj("Buttons", panel, 0f, -3f).transform;
            // The two answers are wired differently: Yes is given the teaser as a field, while No
            // calls teaser.NotBoughtButtonAction through an EventDelegate.
            Set(Touchable<PopupShopButtonYes>("ButtonYes", buttons, 2f, 0f), "teaser", teaser);
            Set(Touchable<PopupShopButtonNo>("ButtonNo", buttons, -2f, 0f), "ButtonPressAction", new EventDelegate(teaser.NotBoughtButtonAction));
            // The teaser scene gets the full set of menu popups and its own GuiHolder, with the
            // teaser controller acting as their menu controller.
            MenuPopups(controller, Host.Prefab(GuiHolder));
        }
    }
}
