// The builder of every level scene ("Chapter_<c>_Level_<l>"). The real layouts are not known: each level gets one
// plausible pitch, 30 units wide (wider than the game camera's view, so that it scrolls) on a ground at y = 0, with
// two players of the own team on the left, the ball at the first one's feet, an enemy in the middle, the keeper
// before the goal on the right, the level borders, the cameras (the perspective game camera with its behaviours, the
// GUI camera of the menus and NGUI's camera of the HUD) and the HUD, the VS popup and the ingame menus.
using System.Collections.Generic;
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Level
    {
        // Layers: the ball is 8 (the game's IgnoreLayerCollision calls), the menus and the HUD are drawn by their own cameras.
        public const int BallLayer = 8;
        public const int GuiLayer = 5;
        public const int HudLayer = 9;
        public const int GroundLayer = 10;
        // The enemies' layer, which the heavy metal ball ignores (BallBase.ChangePowerupType).
        public const int EnemyLayer = 18;
        public const float Width = 30f;

        private static readonly List<ButtonHolder> holders = new List<ButtonHolder>();

        public static void Build()
        {
            holders.Clear();
            // Built first, so that it wakes before the GameController reads it when the level is loaded.
            ButtonHolderReferences references = Obj("ButtonHolderReferences").AddComponent<ButtonHolderReferences>();

            Img("LeftLevelBorder", null, 0f, 5f, 0.5f, 20f).AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 20f);
            Img("RightLevelBorder", null, Width, 5f, 0.5f, 20f).AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 20f);
            Obj("TopLevelBorder", null, Width / 2f, 20f);
            GameObject ground = Img("BottomLevelBorder", null, Width / 2f, -0.5f, Width + 20f, 1f);
            ground.tag = "Border";
            ground.layer = GroundLayer;
            ground.AddComponent<BoxCollider2D>().size = new Vector2(Width + 20f, 1f);
            // The project's collision matrix: the colliders of the menus and the HUD are for the pointer only.
            for (int layer = 0; layer < 32; layer++)
            {
                Physics2D.IgnoreLayerCollision(GuiLayer, layer, true);
                Physics2D.IgnoreLayerCollision(HudLayer, layer, true);
            }

            // NGUI's camera first: its touches reach the pads before the level's scripts update in the same frame.
            Camera nguiCam = Cam("NGUICamera", null, true, 2f);
            nguiCam.cullingMask = 1 << HudLayer;
            nguiCam.gameObject.AddComponent<UICamera>();

            GameObject controller = Obj("LevelController");
            Add<LevelController>(controller, "levelSize", Width);
            Add<CloudGenerator>(controller, "cloudPrefabs", new[] { Host.Prefab(Cloud) });
            controller.AddComponent<LevelInformation>();
            controller.AddComponent<CountdownSound>();

            // After the LevelController: the camera follows a ball that the controller shot in the same frame.
            Camera game = Cam("Camera", null, false, 0f, "MainCamera");
            game.fieldOfView = 65f;
            game.cullingMask = ~((1 << GuiLayer) | (1 << HudLayer));
            game.gameObject.AddComponent<ScreenInfo>();
            // The camera behaviours start disabled: CameraController turns on the intro camera, and the others in turn.
            game.gameObject.AddComponent<NormalCamera>().enabled = false;
            Add<GoalCamera>(game.gameObject, "objectsToDisable", new GameObject[0]).enabled = false;
            game.gameObject.AddComponent<RefereeCamera>().enabled = false;
            game.gameObject.AddComponent<HeavyCamera>().enabled = false;
            game.gameObject.AddComponent<IntroCamera>().enabled = false;
            game.gameObject.AddComponent<PanCamera>().enabled = false;
            game.gameObject.AddComponent<CameraController>();

            Ball(3.4f, 0.3f);
            Player("Player1", 3f);
            Player("Player2", 6f);
            Enemy<Enemy>("Enemy1", 10f);
            Enemy<Keeper>("Keeper", Width - 3.78f);
            Goal(Width - 1.28f);

            GameObject letterbox = Obj("LetterBox");
            Obj("TopLetterbox", letterbox.transform).AddComponent<GUITexture>();
            Obj("BottomLetterbox", letterbox.transform).AddComponent<GUITexture>();
            letterbox.AddComponent<LetterBox>();

            Hud(nguiCam);
            Menus();
            if (Application.loadedLevelName == "Chapter_1_Level_1")
            {
                Tutorial();
            }
            Set(references, "g_buttonHoldersInScene", holders.ToArray());
        }

        private static GameObject Cloud()
        {
            GameObject cloud = Img("Cloud", null, 0f, 0f, 2f, 1f);
            cloud.AddComponent<Cloud>();
            cloud.AddComponent<BoxCollider2D>().isTrigger = true;
            return cloud;
        }

        private static void Ball(float x, float y)
        {
            GameObject ball = Obj("Ball", null, x, y);
            ball.tag = "Ball";
            ball.layer = BallLayer;
            Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
            body.gravityScale = 1f;
            ball.AddComponent<CircleCollider2D>().radius = 0.3f;
            Add<NormalBall>(ball, "groundLayers", (LayerMask)(1 << GroundLayer), "ballSprites", Blanks(5, 60, 60), "kickSounds", new AudioClip[0], "kickSoundsMetal", new AudioClip[0], "kickSoundsSpike", new AudioClip[0], "puffFX", Host.Prefab(PuffFX), "shootPowerCurve", new AnimationCurve(new Keyframe(0f, 0.4f), new Keyframe(1f, 1.2f)));
            Img("BallSprite", ball.transform, 0f, 0f, 0.6f, 0.6f).AddComponent<Animator>();
            GameObject pulse = Obj("BallPulse", ball.transform);
            pulse.AddComponent<Animator>();
            pulse.AddComponent<BallPulse>();
            GameObject burning = Obj("BurningParticles", ball.transform);
            burning.AddComponent<ParticleSystem>();
            burning.SetActive(false);
            Set(ball.GetComponent<BallBase>(), "burningParticles", burning);
            Transform fire = Obj("BallFire", ball.transform).transform;
            Obj("BallFire1", fire).AddComponent<ParticleSystem>();
            Obj("BallFire2", fire).AddComponent<ParticleSystem>();
            Obj("Particle System", Obj("Trail", ball.transform).transform).AddComponent<ParticleSystem>();

            GameObject indicator = Obj("ShootIndicator", null, x, y);
            indicator.tag = "ShootIndicator";
            Add<ShootIndicator>(indicator, "arrowPrefab", Host.Prefab(() =>
            {
                GameObject arrow = Img("Arrow", null, 0f, 0f, 0.5f, 0.3f);
                Img("Outline", arrow.transform, 0f, 0f, 0.5f, 0.3f);
                return arrow;
            }), "arrowStartPrefab", Img("ArrowStart", indicator.transform, 0f, 0f, 0.4f, 0.4f), "normalSprite", Blank(50, 30), "gamePadEmptySprite", Blank(50, 30));
        }

        private static GameObject PuffFX()
        {
            GameObject puff = Obj("PuffFX");
            puff.AddComponent<ParticleSystem>().startLifetime = 0.5f;
            puff.AddComponent<AutoDestroyParticleSystem>();
            return puff;
        }

        private static GameObject ArrowPrefab()
        {
            GameObject arrow = Img("PassArrow", null, 0f, 1.5f, 0.4f, 0.4f);
            arrow.AddComponent<Animator>();
            return arrow;
        }

        // A footballer of the own team: the holder, the player with its trigger, its animated body and its touch area.
        private static void Player(string name, float x)
        {
            GameObject holder = Obj(name, null, x, 0f);
            holder.tag = "PlayerHolder";
            // Kinematic: nothing on this pitch makes the players fall.
            holder.AddComponent<Rigidbody2D>().isKinematic = true;
            GameObject player = Obj("Player", holder.transform);
            player.tag = "Player";
            Box(player, 0.8f, 1.8f).isTrigger = true;
            Add<PlayerController>(player, "ballKeepPositionOffset", new Vector3(0.4f, 0.3f, 0f), "kickSounds", new AudioClip[0]);
            GameObject body = Obj("PlayerAnimation", player.transform);
            body.AddComponent<Animator>();
            body.AddComponent<PlayerAnimation>();
            Scenes.Dress(body, PlayerAppearance.PlayerType.NORMAL);
            GameObject touch = Obj("TouchArea", player.transform);
            // A trigger: the pointer finds it, the ball does not bounce off it.
            Box(touch, 1.5f, 2f).isTrigger = true;
            touch.AddComponent<PlayerTouchArea>();
            Obj("HitImpactFX", player.transform).SetActive(false);
            Add<ArrowIndicator>(Obj("ArrowIndicator", player.transform, 0f, 2.4f), "passArrowPrefab", Host.Prefab(ArrowPrefab));
        }

        // A box standing on the object's feet.
        private static BoxCollider2D Box(GameObject go, float w, float h)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.center = new Vector2(0f, h / 2f);
            return box;
        }

        // An opponent on the ground, kinematic (Enemy moves him itself; the keeper turns dynamic when the goal opens);
        // the keeper's first box is the trigger that detects the ball up to the heights he reacts to, his second one
        // stands in the ball's way: while the goal is locked it covers his reach, the trigger's size (his block
        // animations have no clips here), until Keeper.UnlockGoal lowers it.
        private static void Enemy<T>(string name, float x) where T : Enemy
        {
            GameObject enemy = Obj(name, null, x, 0f);
            bool keeper = typeof(T) == typeof(Keeper);
            enemy.tag = keeper ? "Keeper" : "Enemy";
            enemy.AddComponent<Rigidbody2D>().isKinematic = true;
            if (keeper)
            {
                Box(enemy, 1.6f, 3.3f).isTrigger = true;
            }
            else
            {
                enemy.layer = EnemyLayer;
            }
            Box(enemy, keeper ? 1.6f : 0.8f, keeper ? 3.3f : 1.8f);
            GameObject body = Obj("PlayerHolder", enemy.transform);
            body.AddComponent<Animator>();
            Scenes.Dress(body, keeper ? PlayerAppearance.PlayerType.NPC_KEEPER : PlayerAppearance.PlayerType.NPC_NORMAL);
            GameObject impact = Obj("HitImpactFX", enemy.transform, 0f, 1f);
            Add<WobbleAndDeactivate>(Img("Impact", impact.transform, 0f, 0f), "speed", 8f);
            impact.SetActive(false);
            if (!keeper)
            {
                GameObject popup = Obj("TimePopup", enemy.transform, 0f, 2.2f);
                Img("ClockIcon", popup.transform, -0.4f, 0f, 0.4f, 0.4f);
                Text("TimeText", popup.transform, 0.3f, 0f, "+3");
                popup.AddComponent<TimePopup>().enabled = false;
                popup.SetActive(false);
            }
            Add<ArrowIndicator>(Obj("ArrowIndicator", enemy.transform, 0f, 2.4f), "passArrowPrefab", Host.Prefab(ArrowPrefab));
            Add<T>(enemy, "groundLayers", (LayerMask)(1 << GroundLayer), "burstThreshold", 2f, "requiredForGoal", !keeper);
        }

        private static void Goal(float x)
        {
            GameObject goal = Img("Goal", null, x, 0f, 1f, 2.4f);
            goal.tag = "Goal";
            Box(goal, 1f, 2.4f).isTrigger = true;
            // The crossbar, solid from the goal's front to the right border: the ball enters the goal from the front only.
            float crossbar = Width - 0.25f - (x - 0.5f);
            Box(Obj("Crossbar", goal.transform, crossbar / 2f - 0.5f, 2.4f), crossbar, 0.2f);
            goal.AddComponent<Animator>();
            Add<Goal>(goal, "objectsToActivate", new GameObject[0]);
            Obj("ConfettiFX", null, x, 3f);
        }

        // ---- the HUD, drawn by NGUI's camera ----

        private static void Hud(Camera nguiCam)
        {
            Transform hud = Obj("HUD").transform;
            hud.gameObject.layer = HudLayer;
            hud.position = nguiCam.transform.position + new Vector3(0f, 0f, 10f);

            Transform score = Element("PanelHUDScore", hud, 0f, 4.3f, 0f, 2f);
            foreach (string t in new[] { "HUDTeam1", "HUDTeam2", "HUDTimeMinutes1", "HUDTimeMinutes2", "HUDTeamDoublepoint", "HUDTimeSeconds1", "HUDTimeSeconds2" })
            {
                Text(t, score);
            }
            Obj("HUDTeam1Flag", score).AddComponent<UI2DSprite>();
            Obj("HUDTeam2Flag", score).AddComponent<UI2DSprite>();
            Add<HUDScore>(score.gameObject, "teamFlag", Blanks(32), "normalModifier", new CCTextModifier(),
                "greenModifier", new CCTextModifier(), "redModifier", new CCTextModifier());

            Pad("HUDAnalogPad", hud, 6.5f, false);
            Pad("HUDScrollAnalogPad", hud, -6.5f, true);
            Add<RadialBar>(Img("Radial Bar", hud, 0f, 0f, 0.5f, 0.5f), "offset", new Vector2(0f, 2f));
            Add<RadialBar>(Img("Radial Bar Keeper", hud, 0f, 0f, 0.5f, 0.5f), "offset", new Vector2(0f, 2f));
            GameObject outIndicator = Img("EnemyOutIndicator", hud, 0f, 0f, 0.5f, 0.5f);
            Add<EnemyOutIndicator>(outIndicator, "arrowTransform", Img("Arrow", outIndicator.transform, 0f, 0f, 0.3f, 0.3f).transform);
            GameObject banner = Slide("HUDAchievementDisplay", hud, 0f, 2.5f, 0f, 4f);
            Img("Icon", banner.transform, -3f, 0f);
            Text("TitleText", banner.transform);
            Add<HUDAchievementDisplay>(banner, "iconSprites", Blanks(29));
            GameObject powerUp = Slide("HUDPowerUpDisplay", hud, 0f, 1.5f, 0f, 5f);
            Text("PowerUpText", powerUp.transform).gameObject.AddComponent<TBLocalize>().key = "";
            powerUp.AddComponent<HUDPowerUpDisplay>();
            Touchable<PauseMenu>("ButtonPause", Element("PauseButtonHolder", hud, 8f, 4.3f, 0f, 2f), 0f, 0f, 0.8f, 0.8f);
            hud.gameObject.AddComponent<HUDPanel>();
        }

        // Level 1's tutorial, which the ingame menu looks up by name: the TutorialController and its popup (an overlay
        // and a panel with the hint that scale in), drawn by the GUI camera in front of the menus.
        private static void Tutorial()
        {
            GameObject tutorial = Obj("Tutorial");
            tutorial.layer = GuiLayer;
            GameObject popup = Obj("TutorialPopup", tutorial.transform, 0f, 0f, -3f);
            Add<TweenAlphaSprite>(Img("Overlay", popup.transform, 0f, 0f, 40f, 25f), "from", 0f, "to", 0.6f, "duration", 0.25f);
            GameObject panel = Obj("Panel", popup.transform);
            Add<TweenScale>(panel, "from", new Vector3(0f, 0f, 1f), "duration", 0.25f);
            Img("Background", panel.transform, 0f, 0f, 12f, 3f);
            Text("TutorialText", panel.transform).gameObject.AddComponent<TBLocalize>().key = "T_TUTORIAL_SHOOT_THE_PLAYERS";
            Add<TutorialController>(tutorial, "tutorialPopup", popup.AddComponent<PopupBase>());
        }

        // A part of the HUD that slides in (by dx, dy) when the match starts and out when a menu opens.
        private static Transform Element(string name, Transform parent, float x, float y, float dx, float dy)
        {
            GameObject go = Slide(name, parent, x, y, dx, dy);
            go.AddComponent<HUDElement>();
            return go.transform;
        }

        // An object waiting off the screen (by dx, dy) that its tween slides to (x, y).
        private static GameObject Slide(string name, Transform parent, float x, float y, float dx, float dy)
        {
            GameObject go = Obj(name, parent, x + dx, y + dy);
            TweenPosition tween = go.AddComponent<TweenPosition>();
            tween.from = go.transform.localPosition;
            tween.to = new Vector3(x, y, 0f);
            tween.duration = 0.3f;
            tween.enabled = false;
            return go;
        }

        // An analog pad: the button that the thumb drags over its base.
        private static void Pad(string name, Transform hud, float x, bool scrollPad)
        {
            Transform pad = Element(name, hud, x, -3f, 0f, -3f);
            Obj("HUDPadBase", pad).AddComponent<UI2DSprite>();
            GameObject button = Obj("HUDPadButton", pad);
            button.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
            button.AddComponent<UI2DSprite>();
            Add<HUDAnalogPad>(button, "isScrollPad", scrollPad, "buttonSprites", Blanks(5), "radius", 60f);
        }

        // ---- the VS popup and the ingame menus, drawn by the GUI camera ----

        private static void Menus()
        {
            Camera guiCam = Cam("GUI Camera", null, true, 1f, "GUI Camera");
            guiCam.cullingMask = 1 << GuiLayer;
            Transform root = Obj("IngameMenu").transform;
            root.gameObject.layer = GuiLayer;

            Transform coins = Obj("CoinDisplayHolder", Obj("HudElements", root).transform, -6f, 4.3f).transform;
            Add<Positioning>(coins.gameObject, "PositionFactor", new Vector2(0.15f, 0.93f), "useNormalGUICamera", true);
            GameObject coinDisplay = Obj("CoinDisplay", coins);
            Transform left = Obj("CoinDisplayLeftPart", Obj("CoinDisplayLeftPartHolder", coinDisplay.transform).transform).transform;
            Img("ButtonA", Touchable<PurchasePlusButton>("CoinPlus", left, -1f, 0f, 0.6f, 0.6f).transform, 0f, -0.4f, 0.3f, 0.3f);
            Text("CoinText", Obj("CoinDisplayRightPart", Obj("CoinDisplayRightPartHolder", coinDisplay.transform).transform).transform);
            coinDisplay.AddComponent<CoinDisplay>();

            Transform vs = Obj("VSPopup", root, 0f, 0f, -1f).transform;
            vs.gameObject.AddComponent<VSPopup>();
            Transform balls = Obj("BallSelection", vs, 0f, 0f).transform;
            BallShopButton[] ballButtons = new BallShopButton[3];
            BallType[] types = { BallType.TIME, BallType.NORMAL, BallType.DECEPTION };
            for (int i = 0; i < 3; i++)
            {
                BallShopButton b = Touchable<BallShopButton>("BallShopButton" + i, balls, -3f + 3f * i, 0f, 2f, 2f);
                CCText price = Text("PriceText", b.transform, 0f, -1.2f);
                price.gameObject.AddComponent<TBLocaleAdjust>();
                Set(b, "myBallType", types[i]);
                Set(b, "ballPrice", (int)types[i] * 100);
                Set(b, "priceText", price);
                Set(b, "coinIndicatorObject", Img("CoinIcon", b.transform, -0.8f, -1.2f, 0.3f, 0.3f));
                Set(b, "selectedBallShopButtonSprite", Blank(200, 200));
                Set(b, "normalBallShopButtonSprite", Blank(200, 200));
                ballButtons[i] = b;
            }
            BallSelection selection = Add<BallSelection>(balls.gameObject, "currentSelectedButton", ballButtons[1]);
            Held<BallSelectionStartButton>("StartButtonHolder", "StartButton", vs, 6f, -3.5f, b => Set(b, "ballSelection", selection));
            Held<ButtonVSMainMenu>("LevelSelectionButtonHolder", "LevelSelectionButton", vs, -6f, -3.5f);
            Transform superSonic = Obj("SuperSonicTweenAnimationHolder", Obj("ButtonSuperSonic", Obj("ButtonHolder_ButtonSuperSonic", vs, 6f, 3f).transform).transform).transform;
            Set(Touchable<ButtonVSSuperSonic>("SuperSonicBox", superSonic, 0f, 0f), "CallOnButtonClick", new EventDelegate());
            Neighbours(vs);

            GameObject menu = Obj("IngameMenuController", root);
            menu.AddComponent<Animator>();
            IngameMenuController imc = menu.AddComponent<IngameMenuController>();
            menu.AddComponent<ClipEvents>().events = MenuClips;
            Transform m = menu.transform;
            Transform pause = Panel("PauseMenuPanel", m);
            Held<ButtonLocalHighscore>("ButtonLocalHighscore", "ButtonLocalHighscore", pause, 4f, 0f);
            Touchable<ButtonPauseMainMenu>("ButtonMainMenu", pause, -4f, 0f);
            Touchable<ButtonOpenOptionMenu>("ButtonOptions", pause, -2f, -2f);
            Touchable<ButtonPauseRestart>("ButtonRestart", pause, 2f, -2f);
            Touchable<ButtonPausePlay>("ButtonPlay", pause, 0f, 0f);
            Neighbours(pause);

            Transform extra = Panel("ExtraTimePanel", m);
            ExtraTimeController extraTime = Add<ExtraTimeController>(extra.gameObject, "timebarForeground", Img("TimebarForeground", extra, 0f, 2f, 4f, 0.3f),
                "timebarBackground", Img("TimebarBackground", extra, 0f, 2f, 4f, 0.3f));
            ButtonExtraTimeGetIt getIt = Touchable<ButtonExtraTimeGetIt>("ButtonGetIt", Obj("Popup", extra).transform, 0f, -1f);
            Set(getIt, "enoughCoinsAction", new EventDelegate(extraTime.EnoughMoneyAction));
            Set(getIt, "notEnoughCoinsAction", new EventDelegate(extraTime.NotEnoughMoneyAction));
            Set(extraTime, "buttonGetIt", getIt);
            Set(imc, "extraTimeController", extraTime);

            Transform finish = Panel("LevelFinishPanel", m);
            Touchable<ButtonPauseMainMenu>("ButtonMainMenu", finish, -4f, -3f);
            Touchable<ButtonPauseRestart>("ButtonRestart", finish, 0f, -3f);
            Touchable<ButtonFinishPlay>("ButtonPlay", finish, 4f, -3f);
            Held<ButtonLocalHighscore>("ButtonLocalHighscore", "ButtonLocalHighscore", finish, 7f, -3f);
            Text("TimeText", Obj("Banner", finish, 0f, 3.5f).transform);
            Text("Score", finish, 0f, -1.5f).gameObject.AddComponent<LevelFinishScoreDisplay>();
            GameObject cups = Obj("Cups", finish, 0f, 1f);
            for (int c = 1; c <= 3; c++)
            {
                GameObject cup = Img("Cup_" + c, cups.transform, -3f + 3f * (c - 1), 0f);
                Obj("BlingBling", cup.transform).SetActive(false);
                Obj("Cup" + c + "_Stars", cup.transform).SetActive(false);
                Text("Cup" + c + "_Text", cup.transform, 0f, -0.8f);
            }
            Add<LevelFinishCupDisplay>(cups, "emptyCup", Blank(), "fullCup", Blank());
            Neighbours(finish);

            Transform lost = Panel("LevelLostPanel", m);
            ButtonBase mainMenu = Touchable<ButtonPauseMainMenu>("ButtonMainMenu", lost, -4f, -3f);
            ButtonBase restart = Touchable<ButtonPauseRestart>("ButtonRestart", lost, 0f, -3f);
            ButtonHolder lostHighscore = Held<ButtonLocalHighscore>("ButtonLocalHighscore", "ButtonLocalHighscore", lost, 7f, -3f);
            ButtonLostPlay lostPlay = Touchable<ButtonLostPlay>("ButtonPlay", lost, 4f, -3f);
            Add<Positioning>(mainMenu.gameObject, "PositionFactor", new Vector2(0.25f, 0.2f), "useNormalGUICamera", true);
            Add<Positioning>(restart.gameObject, "PositionFactor", new Vector2(0.5f, 0.2f), "useNormalGUICamera", true);
            Set(lostPlay, "otherButtonsPositionsScripts", new[] { mainMenu, restart });
            Set(lostPlay, "buttonLocalHighscoreHolder", lostHighscore);
            Neighbours(lost);

            GameObject guiHolder = Host.Prefab(() => OnLayer(Text("TextCupNumbers", Obj("CupDisplay", Obj("IngameGUIHolder").transform).transform).transform.root.gameObject, GuiLayer));
            Scenes.MenuPopups(imc, guiHolder, GuiLayer);
        }

        // The events of the ingame menu's clips: the panels' transitions (the intro selects a button for the keys and
        // the gamepad), the cups of the finish, the lost panel.
        private static readonly ClipEvents.Event[] MenuClips =
        {
            ClipEvents.E("Start", null, 0.5f, "SetInTransitionFalse"),
            ClipEvents.E("Start", null, 0.5f, "GamePadButtonSelectionOnStart"),
            ClipEvents.E("PauseMenu", null, 0f, "SetInTransitionTrue"),
            ClipEvents.E("PauseMenu", null, 0.3f, "SetInTransitionFalse"),
            ClipEvents.E("ExtraTime", null, 0.3f, "SetInTransitionFalse"),
            ClipEvents.E("None", "PauseMenu", 0.3f, "DisablePauseMenu"),
            ClipEvents.E("None", "ExtraTime", 0.3f, "DisableExtraTime"),
            ClipEvents.E("None", "LevelFinish", 0.3f, "DisableLevelFinish"),
            ClipEvents.E("None", "LevelLost", 0.3f, "DisableLevelLost"),
            ClipEvents.E("LevelFinish", null, 0f, "SetInTransitionTrue"),
            ClipEvents.E("LevelFinish", null, 0.4f, "PlaySound", 1),
            ClipEvents.E("LevelFinish", null, 0.7f, "PlaySound", 2),
            ClipEvents.E("LevelFinish", null, 1f, "PlaySound", 3),
            ClipEvents.E("LevelFinish", null, 1.3f, "showRateMeDialog"),
            ClipEvents.E("LevelFinish", null, 1.3f, "SetInTransitionFalse"),
            ClipEvents.E("LevelLost", null, 0f, "SetInTransitionTrue"),
            ClipEvents.E("LevelLost", null, 0.3f, "SetLevelLostEnabled"),
            ClipEvents.E("LevelLost", null, 0.3f, "SetInTransitionFalse")
        };

        private static Transform Panel(string name, Transform parent)
        {
            GameObject panel = Obj(name, parent);
            panel.SetActive(false);
            return panel.transform;
        }

        // A button that a ButtonHolder makes from its prefab (setup sets the prefab's fields), as the ingame menus hold theirs.
        private static ButtonHolder Held<T>(string holderName, string buttonName, Transform parent, float x, float y, System.Action<T> setup = null) where T : ButtonBase
        {
            GameObject prefab = Host.Prefab(() => Touchable<T>(buttonName, null, 0f, 0f).gameObject);
            if (setup != null)
            {
                setup(prefab.GetComponent<T>());
            }
            ButtonHolder holder = Add<ButtonHolder>(Obj(holderName, parent, x, y), "buttonPrefab", prefab, "targetLayerName", "");
            holders.Add(holder);
            return holder;
        }
    }
}
