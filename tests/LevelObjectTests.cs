using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using TORDALOR;
using UnityEngine;
using Xunit;
using static Example.Kit;
using static Typed;

// The level objects that the example's level 1 lacks, placed into it as a level scene holds them (the fields, tags,
// layers and children that their scripts read), then played as the README's input plays the level: shots with the pad,
// or the game left to run. The pass (drag to 160) reaches the second player; from him a flat shot (156) stays below
// y = 1.4 and a high one (168) climbs through y = 2.2 at x = 12 and 2.8 at x = 15.
public class LevelObjectTests
{
    /// <summary>
    /// A new instance for each test, so each test begins its own process.
    /// </summary>
    private readonly string data = NewProcess.Begin("levelobjects");

    // Level 1 reached as the README's input reaches it. Enemies are built with its scene (place): one that wakes
    // later would reset the events through which the level counts the enemies required for the goal.
    private BallBase StartLevel(Action place = null)
    {
        Program.Start(data);
        // Registered after the start and before the level is played, so level 1 is built from
        // Level.Build and place.
        Host.RegisterScene("Chapter_1_Level_1", 3, () =>
        {
            Level.Build();
            // Runs inside the scene's build, after the level itself, for the reason given above.
            place?.Invoke();
        });
        Play("", "drag");
        return LevelController.instance.ball;
    }

    private static void Drag(string y, float seconds)
    {
        // A drag from (1108, 144) to (1168, y) over 0.5 s. 160 is the pass, 156 the flat shot and
        // 168 the high one.
        Program.Execute("drag 1108 144 1168 " + y + " 0.5");
        Program.Step(seconds);
    }

    // A shot; once it has left the foot the clock is held, as the game's cameras hold it, so that only what the shot
    // adds or takes changes it. Returns that change.
    private static float TimeOfShot(string y)
    {
        Program.Execute("drag 1108 144 1168 " + y + " 0.5");
        // Read right after the drag is sent, before the clock is held.
        float before = LevelInformation.instance.GetCurrentGametimeAsFloat();
        LevelInformation.instance.stopedGameTime = true;
        Program.Step(2f);
        return LevelInformation.instance.GetCurrentGametimeAsFloat() - before;
    }

    // An opponent as the example builds Enemy1: a kinematic body with a box on his feet, his animated body, the
    // impact and the time popup that his fall shows.
    private static T Enemy<T>(string name, float x, float y, bool requiredForGoal) where T : Enemy
    {
        GameObject enemy = Obj(name, null, x, y);
        enemy.tag = "Enemy";
        enemy.layer = Level.EnemyLayer;
        // Kinematic: it is not moved by gravity or by hits.
        enemy.AddComponent<Rigidbody2D>().isKinematic = true;
        BoxCollider2D box = enemy.AddComponent<BoxCollider2D>();
        // The box is 1.8 high and centred 0.9 up, so its bottom (0.9 - 1.8 / 2 = 0) is at the
        // enemy's feet.
        box.size = new Vector2(0.8f, 1.8f);
        box.center = new Vector2(0f, 0.9f);
        Obj("PlayerHolder", enemy.transform).AddComponent<Animator>();
        GameObject impact = Obj("HitImpactFX", enemy.transform, 0f, 1f);
        Add<WobbleAndDeactivate>(Img("Impact", impact.transform, 0f, 0f), "speed", 8f);
        impact.SetActive(false);
        GameObject popup = Obj("TimePopup", enemy.transform, 0f, 2.2f);
        Img("ClockIcon", popup.transform, -0.4f, 0f, 0.4f, 0.4f);
        Text("TimeText", popup.transform, 0.3f, 0f, "+3");
        // Disabled and inactive until the fall shows it.
        popup.AddComponent<TimePopup>().enabled = false;
        popup.SetActive(false);
        // It stands on the ground layer only. The burst threshold is 2.
        return Add<T>(enemy, "groundLayers", (LayerMask)(1 << Level.GroundLayer), "burstThreshold", 2f, "requiredForGoal", requiredForGoal);
    }

    private static GameObject Stone(float x, float y)
    {
        GameObject stone = Img("Stone", null, x, y, 0.6f, 0.6f);
        stone.tag = "Stone";
        stone.AddComponent<Rigidbody2D>();
        // A radius of 0.3 fits the 0.6 sprite.
        stone.AddComponent<CircleCollider2D>().radius = 0.3f;
        stone.AddComponent<Stone>();
        return stone;
    }

    private static GameObject Trigger(string name, float x, float y)
    {
        GameObject go = Img(name, null, x, y, 0.5f, 0.5f);
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        // A trigger with a radius of 0.25: the ball passes through and is only reported.
        circle.radius = 0.25f;
        circle.isTrigger = true;
        return go;
    }

    // A platform of three parts, Left, Middle and Right, on the ground layer (what enemies stand on).
    private static GameObject Platform(string name, Transform parent, float x, float y)
    {
        GameObject platform = Obj(name, parent, x, y);
        platform.layer = Level.GroundLayer;
        foreach (string part in new[] { "Left", "Middle", "Right" })
        {
            Img(part, platform.transform, 0f, 0f, 0.5f, 0.5f);
        }
        return platform;
    }

    // A sky object's prefab, as SkyObjectGenerator takes it: one moving, animated sprite.
    private static GameObject[] SkyObject(string name)
    {
        return new[] { Host.Prefab(() =>
        {
            GameObject sky = Img(name, null, 0f, 0f);
            sky.AddComponent<SkyObjectMovement>();
            sky.AddComponent<Animator>();
            return sky;
        }) };
    }

    // The sky of a level: a cloud due in the first second (its time rounds to 0) comes once; the birds, due in the
    // next one, are enough for flocks from the right, which face left, mirrored, not turned upside down.
    [Fact]
    public void TheSkyMakesADueCloudOnceAndMirrorsTheBirdsFromTheRight()
    {
        // One cloud due at 0.3 s, and fifty birds due at 1 s.
        StartLevel(() => Add<SkyObjectGenerator>(Obj("Sky"), "cloudPrefabs", SkyObject("SkyCloud"), "balloonPrefabs", SkyObject("Balloon"),
            "cloudSpawnTimes", new[] { 0.3f }, "birdPrefabs", SkyObject("Bird"), "birdSpawnTimes", Enumerable.Repeat(1f, 50).ToArray()));

        SkyObjectMovement[] sky = UnityEngine.Object.FindObjectsOfType<SkyObjectMovement>();
        // Exactly one more than ten: a due cloud made twice would give 12.
        Assert.Equal(10 + 1, sky.Count(o => o.name.StartsWith("SkyCloud")));
        // A negative xSpeed moves a bird leftward, so it came from the right.
        Transform[] fromRight = sky.Where(o => o.name.StartsWith("Bird") && o.xSpeed < 0f).Select(o => o.transform).ToArray();
        Assert.NotEmpty(fromRight);
        // Mirrored on x only. A y of 1 means it is not upside down.
        Assert.All(fromRight, bird => Assert.Equal(new Vector3(-1f, 1f, 1f), bird.localScale));
    }

    [Fact]
    public void KnockedDownEnemiesAddTheirTimeAndOpenTheGoalTheHeavyLosesHisHelmetFirstTheMascotCostsTime()
    {
        GameObject helmet = null;
        StartLevel(() =>
        {
            // Between the second player and Enemy1, so that the helmet flies back behind the player.
            EnemyHeavy heavy = Enemy<EnemyHeavy>("Heavy", 8.5f, 0f, true);
            // Two hit points: the first flat shot takes the helmet, and the second knocks him
            // down.
            Set(heavy, "hitPoints", 2);
            Set(heavy, "starFX", Obj("StarFX", heavy.transform, 0f, 2f));
            heavy.gameObject.AddComponent<EnemyMovement>();
            heavy.gameObject.AddComponent<EnemyAttack>();
            helmet = Img("Helmet", heavy.transform, 0f, 1.7f, 0.5f, 0.3f);
            Add<HelmetAttachment>(helmet, "attachedEnemy", heavy, "target", Img("Head", heavy.transform, 0f, 1.6f, 0.4f, 0.4f).transform,
                "destroyedParticleSystem", Host.Prefab(() => Obj("HelmetPuff")),
                "helmets", new[] { new HelmetAttachment.Helmet { sprite = Blank(50, 30), colliderRadius = 0.2f } });
            Enemy<Mascot>("Mascot", 13f, 0f, false);
        });
        // The pass, to the second player.
        Drag("160", 1f);

        // The first shot only takes the helmet, so the clock doesn't change.
        Assert.InRange(TimeOfShot("156"), -0.01f, 0.01f);
        Assert.Null(helmet.transform.parent);
        Assert.NotNull(helmet.rigidbody2D);
        Assert.NotNull(GameObject.Find("Heavy"));
        Assert.False(LevelController.instance.GetGoalUnlocked());

        // The heavy goes down, and the ball goes on through him to Enemy1: 5 s and 3 s, the goal opens.
        Assert.InRange(TimeOfShot("156"), 8f - 0.04f, 9f);
        Assert.Null(GameObject.Find("Heavy"));
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.Equal(2, LevelController.instance.GetKillCounter());
        Assert.True(LevelController.instance.GetGoalUnlocked());

        // The mascot costs between 4 and 5 s. He is not required for the goal, so the kill counter
        // stays at 2.
        Assert.InRange(TimeOfShot("156"), -5f - 0.04f, -4f);
        Assert.Null(GameObject.Find("Mascot"));
        Assert.Equal(2, LevelController.instance.GetKillCounter());
    }

    [Fact]
    public void APowerUpOfTheBallWorksForItsTimeNamedInTheHudAndTheBallsCoinsAreAddedAfterTheLevel()
    {
        BallBase ball = StartLevel();
        int coins = GameController.instance.PlayerCoins;
        // One coin on the pass, one that a stone falls through.
        Add<Collectable>(Trigger("Coin", 4.8f, 0.8f), "collectSounds", new AudioClip[0]);
        GameObject untouched = Add<Collectable>(Trigger("Coin", 1.5f, 0.6f), "collectSounds", new AudioClip[0]).gameObject;
        // Dropped from above onto the coin at (1.5, 0.6). That coin has to survive it.
        Stone(1.5f, 3f);
        GameObject powerUp = Trigger("PowerUp", 8f, 0.7f);
        powerUp.AddComponent<Animator>();
        GameObject fx = Obj("TransformationFX", powerUp.transform);
        Obj("Flash", fx.transform);
        Obj("Sparks", fx.transform);
        fx.SetActive(false);
        Add<PowerUp>(powerUp, "powerUpType", PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY, "particleFx", Obj("ParticleFX", powerUp.transform),
            "ballTransformationFx", Host.Prefab(() => Obj("BallTransformationFX")));

        Drag("160", 1f);
        // The pass takes only the coin at x = 4.8.
        Assert.Equal(1, LevelController.instance.GetCoinsCurrentLevel());
        Assert.True(untouched != null, "the stone took a coin");

        // The heavy metal ball flies through Enemy1.
        Drag("156", 1f);
        // The power-up at x = 8 lies on the flat shot's way.
        Assert.Equal("Heavy metal ball!", GameObject.Find("PowerUpText").GetComponent<CCText>().Text);
        Assert.True(HUDPowerUpDisplay.instance.isShowing);
        Assert.NotNull(GameObject.Find("Enemy1"));
        Assert.True(ball.transform.position.x > 11f, "the ball is at " + ball.transform.position);

        // Its 10 s over, the ball stops at Enemy1 again; the level finished, its coin goes to the player's.
        Program.Step(10f);
        Assert.Equal(PowerUp.PowerUpType.T_POWERUP_NONE, ball.powerupType);
        Drag("156", 2f);
        Assert.Equal(1, LevelController.instance.GetKillCounter());

        // The coin is not added while the level runs.
        Assert.Equal(coins, GameController.instance.PlayerCoins);
        // The high shot, with enough time for the level to finish.
        Drag("168", 9f);
        Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
        // Exactly the one coin taken on the pass.
        Assert.Equal(coins + 1, GameController.instance.PlayerCoins);
    }

    // X on a gamepad zooms the camera; a ban of the referee (started as Referee.BanPlayer starts it) that cuts the
    // zoom short ends with the camera at the zoom asked for, at the second ban as at the first.
    [Fact]
    public void EveryBanOfTheRefereeEndsAtTheZoomThatItInterrupted()
    {
        Referee referee = null;
        StartLevel(() => referee = Enemy<Referee>("Referee", 20f, 0f, false));
        Run("gamepad Pad", "wait 1.5", "key JoystickButton1", "wait 1");
        // The finally block turns the gamepad off even when an assertion fails.
        try
        {
            // The zoom expected after the first and then the second X press.
            foreach (float zoom in new[] { 85f, 65f })
            {
                Run("key JoystickButton2");
                CameraController.instance.SwitchCameraType(CameraController.CameraType.REFEREE);
                Camera.main.GetComponent<RefereeCamera>().StartRefereeCamera(referee, LevelController.instance.lastPlayer);
                // Six seconds, for the ban to end and the normal camera to return.
                Program.Step(6f);
                Assert.True(Camera.main.GetComponent<NormalCamera>().enabled);
                // Compared to 1 decimal place.
                Assert.Equal(zoom, Camera.main.fieldOfView, 1);
            }
        }
        finally
        {
            Run("gamepad off", "wait 1.5");
        }
    }

    // An achievement unlocked while the HUD names a power-up takes its place: the name leaves the screen at once.
    [Fact]
    public void AnAchievementShownWhileAPowerUpIsNamedHidesTheNameAtOnce()
    {
        StartLevel();
        // 98 of 99, so the next knocked-down opponent unlocks it.
        GameController.instance.UpdateAchievement("99problems", 98f, 99f);
        GameObject powerUp = Trigger("PowerUp", 8f, 0.7f);
        powerUp.AddComponent<Animator>();
        GameObject fx = Obj("TransformationFX", powerUp.transform);
        fx.SetActive(false);
        Add<PowerUp>(powerUp, "powerUpType", PowerUp.PowerUpType.T_POWERUP_DESTRUCTION, "particleFx", Obj("ParticleFX", powerUp.transform),
            "ballTransformationFx", Host.Prefab(() => Obj("BallTransformationFX")));

        // The destructive ball knocks Enemy1 down, the 99th opponent.
        Drag("160", 1f);
        Drag("156", 1f);
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.True(HUDAchievementDisplay.instance.isShowing);
        HUDPowerUpDisplay display = HUDPowerUpDisplay.instance;
        Assert.False(display.isShowing);
        // Back at its tween's start, so the name has left the screen without a tween.
        Assert.Equal(display.GetComponent<TweenPosition>().from, display.transform.localPosition);
    }

    private static GameObject Destroyable(float x, float y, float burstThreshold)
    {
        GameObject platform = Platform("DestroyablePlatform", null, x, y);
        Obj("Sand", platform.transform).AddComponent<ParticleSystem>();
        // Three 50x50 sprites to replace the parts.
        Add<DestroyablePlatform>(platform, "burstThreshold", burstThreshold, "crumble", new AudioClip[0], "replacementSprites", Blanks(3, 50, 50),
            "sandExplosionFX", Host.Prefab(() => Obj("SandExplosion")), "sandDebrisFX", Host.Prefab(() => Obj("SandDebris")));
        return platform;
    }

    // A platform breaks when the ball hits it faster than its threshold: the weak one on the flat shot's way, the
    // sturdier one on the high shot's.
    [Fact]
    public void AFastBallBreaksADestroyablePlatformButNotASturdierOne()
    {
        StartLevel();
        // Enemy1 moved off the shots' way to the platforms.
        GameObject.Find("Enemy1").transform.position = new Vector3(1.5f, 0f, 0f);
        // The weak platform is at y = 1.4 with threshold 5, on the flat shot's way. The sturdy
        // one, with threshold 100, is up where the high shot passes.
        GameObject weak = Destroyable(9.5f, 1.4f, 5f);
        GameObject sturdy = Destroyable(12.5f, 2.8f, 100f);
        Drag("160", 1f);

        Drag("156", 2f);
        // Unity's == is true for a destroyed object, so this checks that the platform broke.
        Assert.True(weak == null, "the weak platform is still there");
        Drag("168", 2f);
        Assert.True(sturdy != null, "the sturdier platform broke");
    }

    private static GameObject Knockable(float x, float y)
    {
        GameObject platform = Platform("KnockablePlatform", null, x, y);
        GameObject collider = Obj("inflPlatformCollider", platform.transform);
        // A strip 1 wide and 0.25 high.
        collider.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.25f);
        collider.AddComponent<InflPlatform_Collider>();
        Add<InfluenceablePlatform>(platform, "burstThreshold", 2f);
        return platform;
    }

    [Fact]
    public void AFastBallTurnsAKnockablePlatformButNotOneAStoneHolds()
    {
        StartLevel();
        GameObject.Find("Enemy1").transform.position = new Vector3(1.5f, 0f, 0f);
        GameObject free = Knockable(12.5f, 1.25f);
        GameObject held = Knockable(15.5f, 3.2f);
        // The stone rests on the left end of the upper platform, the one to stay level.
        Stone(15.2f, 4f);
        Drag("160", 1f);

        // Hit from below left, it turns a quarter clockwise; a stone on its left end keeps the other one level.
        Drag("156", 2f);
        // 270 degrees is a quarter turn clockwise (-90), within 1 degree.
        Assert.Equal(270f, free.transform.eulerAngles.z, 1f);
        Drag("168", 2f);
        Assert.Equal(0f, held.transform.eulerAngles.z, 1f);
    }

    // A balance platform's side about x, its trigger reaching from y up by height (down when it is negative): the body
    // that, in Box2D as in the stand-in, a contact with the knockable platform's static collider needs is the
    // trigger's own, without gravity.
    private static void Across(float x, float y, float height)
    {
        GameObject side = Platform("BalancePlatform", null, x, y);
        side.tag = "BalancePlatform";
        // Centred at height / 2, the trigger spans y to y + height. A negative height makes it
        // reach downward.
        GameObject trigger = Obj("BalancingCollider", side.transform, 0f, height / 2f);
        trigger.AddComponent<Rigidbody2D>().gravityScale = 0f;
        BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
        // Abs, because a box can't have a negative size.
        box.size = new Vector2(1f, Math.Abs(height));
        box.isTrigger = true;
    }

    // A balance platform across the middle of a knockable one, below or above, blocks both its ends on that side:
    // hit from below left, it stays level.
    [Fact]
    public void AKnockablePlatformWithABalancePlatformAcrossItsMiddleDoesNotTurn()
    {
        StartLevel();
        GameObject.Find("Enemy1").transform.position = new Vector3(1.5f, 0f, 0f);
        GameObject below = Knockable(12.5f, 1.25f);
        GameObject above = Knockable(15.5f, 3.2f);
        // From 0.2 up to 1.3, past the lower platform at 1.25.
        Across(12.5f, 0.2f, 1.1f);
        // From 4.2 down to 3.1, past the upper platform at 3.2.
        Across(15.5f, 4.2f, -1.1f);
        Drag("160", 1f);

        Drag("156", 2f);
        Assert.Equal(0f, below.transform.eulerAngles.z, 1f);
        Drag("168", 2f);
        Assert.Equal(0f, above.transform.eulerAngles.z, 1f);
    }

    private static BalancingScript Side(Transform balance, string name, float x, BalancingScript.PlatformPosition position)
    {
        GameObject side = Platform(name, balance, x, 4f);
        side.tag = "BalancePlatform";
        side.AddComponent<Rigidbody2D>().isKinematic = true;
        // The solid part is 1.5 wide and 0.3 high.
        side.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.3f);
        // What comes within 2 above or below: off the ground layer, which the poles and the enemies look for.
        GameObject trigger = Obj("BalancingCollider", side.transform);
        trigger.layer = 0;
        BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
        // Four high and centred, so it reaches 2 above and 2 below the side.
        box.size = new Vector2(1.5f, 4f);
        box.isTrigger = true;
        trigger.AddComponent<BalancingCollider>();
        Img("PoleMiddle", side.transform, 0f, -1f, 0.2f, 1f);
        Img("PoleBottom", side.transform, 0f, -3.5f, 0.4f, 0.2f);
        return Add<BalancingScript>(side, "myPosition", position);
    }

    // Two sides at 4, 3 apart about x; the heavier one goes down by 3, the other up.
    private static BalancingScript[] Balance(float x)
    {
        Transform balance = Obj("BalancePlatforms", null, x, 0f).transform;
        BalancingScript left = Side(balance, "LeftBalancePlatform", -1.5f, BalancingScript.PlatformPosition.Left);
        BalancingScript right = Side(balance, "RightBalancePlatform", 1.5f, BalancingScript.PlatformPosition.Right);
        Add<BalancePlatforms>(balance.gameObject, "tileLayer", (LayerMask)(1 << Level.GroundLayer));
        return new[] { left, right };
    }

    // A platform moving left and right by 3 at 1 a second, turned by angle.
    private static GameObject Moving(float x, float y, float angle)
    {
        GameObject moving = Platform("MovingPlatform", null, x, y);
        moving.tag = "MovingPlatform";
        moving.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        Transform parts = moving.transform;
        // The pattern type is a private nested enum, reached by reflection. Enum.Parse gives a
        // boxed value of that type for the field.
        Type pattern = typeof(MovingPlatform).GetNestedType("movePattern", BindingFlags.NonPublic);
        Add<MovingPlatform>(moving, "size", 3, "leftEnd", parts.FindChild("Left").gameObject, "middlePart", parts.FindChild("Middle").gameObject,
            "rightEnd", parts.FindChild("Right").gameObject, "currentMovePattern", Enum.Parse(pattern, "LeftRight"), "moveDistance", 15f, "moveSpeed", 1f);
        return moving;
    }

    [Fact]
    public void AMovingPlatformCarriesTheEnemyOnItAndBalancePlatformsTipToTheHeavierSide()
    {
        GameObject moving = null, upsideDown = null;
        BalancingScript left = null, right = null;
        StartLevel(() =>
        {
            // The rider is placed 1 above this platform, so he drops onto it.
            moving = Moving(14f, 1f, 0f);
            Enemy<Enemy>("Rider", 14f, 2f, false);
            // Turned 180 degrees, upside down.
            upsideDown = Moving(6f, 6f, 180f);

            BalancingScript[] balance = Balance(20f);
            left = balance[0];
            right = balance[1];
            Enemy<Enemy>("Weight", 18.5f, 5f, false);
        });
        // The enemy dropped on the moving platform stands on it and goes where it goes.
        Transform rider = GameObject.Find("Rider").transform;
        // Standing on the platform, the rider is its child.
        Assert.Equal(moving.transform, rider.parent);
        float start = moving.transform.position.x;
        float offset = rider.position.x - start;
        Program.Step(1f);
        Assert.True(Math.Abs(moving.transform.position.x - start) > 0.5f, "the platform stays at " + start);
        // His offset from the platform holds to 2 decimal places while it moves.
        Assert.Equal(offset, rider.position.x - moving.transform.position.x, 2);
        Assert.InRange(rider.position.y, 0.9f, 1.1f);
        // One turned upside down keeps between its ends, 3 to the right of where it was placed.
        Assert.InRange(upsideDown.transform.position.x, 6f, 9f);

        // The enemy's side has gone down by 3, the other one up.
        Assert.Equal(left.transform, GameObject.Find("Weight").transform.parent);
        // 4 - 3 = 1 for the enemy's side, and 4 + 3 = 7 for the other.
        Assert.Equal(1f, left.transform.position.y, 2);
        Assert.Equal(7f, right.transform.position.y, 2);
    }

    // A floating box of a platform's height in a balance platform's way: it has a body, as the contact with the
    // platform's kinematic trigger needs, without gravity.
    private static void Block(float x, float y)
    {
        GameObject block = Img("Block", null, x, y, 1f, 0.3f);
        block.AddComponent<Rigidbody2D>().gravityScale = 0f;
        block.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.3f);
    }

    // A stone tips each pair of balance platforms to the left; one pair meets a block 2.8 below its falling side, the
    // other one 2.8 above its rising side. Both sides of each go on from where they are, frame by frame, and stop
    // when the blocked side is 1.2 block heights from the block.
    [Fact]
    public void BalancePlatformsBlockedOnTheirWayGoOnStepByStepToTheBlock()
    {
        StartLevel();
        BalancingScript[] sides = Balance(20f).Concat(Balance(14f)).ToArray();
        // 2.8 below the left side of the pair at 20, which is at (18.5, 4).
        Block(18.5f, 1.2f);
        // 2.8 above the right side of the pair at 14, which is at (15.5, 4).
        Block(15.5f, 6.8f);
        // Each stone lands on a left side, so both pairs tip to the left.
        Stone(18.5f, 5f);
        Stone(12.5f, 5f);
        // One row per side, one entry per frame: 45 frames at 1/30 s, 1.5 s.
        float[][] heights = sides.Select(side => new float[45]).ToArray();
        for (int frame = 0; frame < 45; frame++)
        {
            Program.Step(1f / 30f);
            for (int i = 0; i < sides.Length; i++)
            {
                heights[i][frame] = sides[i].transform.position.y;
            }
        }

        for (int i = 0; i < sides.Length; i++)
        {
            // Even indices are left sides, which go down; odd ones are right sides, which go up.
            float sign = i % 2 == 0 ? -1f : 1f;
            // Every frame moves a side 0 to 0.3 in its own direction, never back.
            Assert.All(heights[i].Skip(1).Zip(heights[i], (now, before) => sign * (now - before)), step => Assert.InRange(step, 0f, 0.3f));
            // On the way each side passes between 0.9 and 2.2 from its start.
            Assert.Contains(heights[i], y => Math.Abs(y - 4f) > 0.9f && Math.Abs(y - 4f) < 2.2f);
            // 2.8 - 1.2 * 0.3 = 2.44, where it stops.
            Assert.Equal(4f + sign * 2.44f, heights[i].Last(), 2);
        }
    }

    // A stone that falls on the outer end of a balance platform raised by an enemy on the other side tips it down,
    // but slides off and comes to rest by a wall next to it: out of the platform's trigger, it weighs on it no more,
    // and the enemy raises it again.
    [Fact]
    public void AStoneThatFallsOffABalancePlatformWeighsOnItNoMore()
    {
        BalancingScript[] sides = null;
        StartLevel(() =>
        {
            sides = Balance(20f);
            Enemy<Enemy>("Weight", 21.5f, 5f, false);
        });
        // A wall beside the left side's outer end, where the stone comes to rest.
        Img("Wall", null, 16.8f, 4f, 0.4f, 8f).AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 8f);
        // Dropped from high above the left side's outer end.
        Stone(17.6f, 9f);
        // Starts at 7, the height the enemy raises this side to.
        float lowest = 7f;
        for (int frame = 0; frame < 120; frame++)
        {
            Program.Step(1f / 30f);
            lowest = Math.Min(lowest, sides[0].transform.position.y);
        }
        Assert.True(lowest < 6f, "the stone did not tip the platform");
        // Back at 7 once the stone is off it.
        Assert.Equal(7f, sides[0].transform.position.y, 2);
    }

    [Fact]
    public void AFallingStoneKnocksAnEnemyDownAndSpikesKillAPlayerAndAnEnemy()
    {
        StartLevel(() => Enemy<Enemy>("Victim", 7.5f, 0f, false));
        // Dropped above Enemy1, which it knocks down.
        Stone(10f, 4f);
        // A row of spikes dropped on the second player and the enemy next to him. It has a body: in Box2D, as in the
        // stand-in, nothing touches unless one side is dynamic, and the example's players and enemies are kinematic.
        GameObject spikes = Img("Spikes", null, 6.75f, 4f, 3f, 0.5f);
        spikes.tag = "Spike";
        spikes.AddComponent<Rigidbody2D>();
        spikes.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
        spikes.AddComponent<SpikeCollision>();
        Program.Step(2f);

        Assert.Null(GameObject.Find("Enemy1"));
        Assert.Equal(1, LevelController.instance.GetKillCounter());
        Assert.Null(GameObject.Find("Victim"));
        Assert.Null(GameObject.Find("Player2"));
        // Only one player is left.
        Assert.Equal(1, LevelController.instance.GetPlayerNumber());
    }
}
