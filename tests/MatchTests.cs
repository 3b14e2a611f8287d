using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Example.Kit;
using static Typed;

// The match in level 1, reached and played with the README's input (example/play.txt): the goal and the finish, the
// clock running out, the cameras and the HUD.
public class MatchTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from a reset engine with its
    /// own empty data folder.
    /// </summary>
    private readonly string data = NewProcess.Begin("match");
    private readonly int level, shot;

    public MatchTests()
    {
        // This is -1 when no line starts so. level + 1 is the first line after the level button's
        // tap.
        level = Array.FindIndex(PlayTxt, l => l.StartsWith("tap LevelButtons"));
        // This is the index of the first shot. The lines before it reach the level and set it up.
        shot = Array.FindIndex(PlayTxt, l => l.StartsWith("drag"));
    }

    // The lines of play.txt from index from up to (not with) to.
    private static void Play(int from, int to)
    {
        // A count of zero or less plays nothing.
        Run(PlayTxt.Skip(from).Take(to - from).ToArray());
    }

    [Fact]
    public void TheGoalSavesTheCupsOfTheTimeLeftKeepsOnlyABetterRecordAndTheFinishButtonsLeadOn()
    {
        Program.Start(data);
        Play(0, PlayTxt.Length);
        Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
        float time = LevelInformation.instance.GetCurrentGametimeAsFloat();
        // The clock counts down, so the time left at the goal lies between the three-cup mark and
        // the full play time.
        Assert.InRange(time, LevelController.instance.Cup3Time, LevelController.instance.MaxPlayTime);
        Assert.Equal(3, GameController.instance.GetCups(1, 1));
        Assert.Equal(time, GameController.instance.GetTime(1, 1));
        Assert.True(GameController.instance.CheckLevelUnlockStatus(1, 2));

        // The same level again, its clock set to a time that ends worth one cup: the finish shows one, the save keeps three.
        Program.Execute("tap LevelFinishPanel/ButtonRestart");
        // Replays the steps after the level button, up to the first shot, in the restarted level.
        Play(level + 1, shot);
        Assert.Equal(IngameMenuController.IngameMenuState.NONE, IngameMenuController.currentIngameMenuState);
        // Set before the shots, so what is left at the goal falls in the one-cup range checked
        // below.
        LevelInformation.instance.SetGameTime(LevelController.instance.Cup1Time + 4f);
        Play(shot, PlayTxt.Length);
        Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
        Assert.Equal(1, LevelInformation.instance.GetCurrentCups());
        Assert.NotNull(GameObject.Find("Cup_1/BlingBling"));
        Assert.Null(GameObject.Find("Cup_2/BlingBling"));
        // The worse result leaves the saved three cups in place.
        Assert.Equal(3, GameController.instance.GetCups(1, 1));

        Program.Execute("tap LevelFinishPanel/ButtonMainMenu");
        Program.Step(2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(MenuController.MenuState.LEVELSELECTION, MenuController.instance.currentMenuState);
        // A fresh start on the same folder sees only what the save holds.
        NewProcess.Again();
        Program.Start(data);
        Assert.Equal(3, GameController.instance.GetCups(1, 1));
        // The record time is still the first run's, not the one-cup run's.
        Assert.Equal(time, GameController.instance.GetTime(1, 1));
        Assert.True(GameController.instance.CheckLevelUnlockStatus(1, 2));
    }

    [Fact]
    public void WhenTheClockRunsOutExtraTimeIsSoldFor100CoinsAndRefusedWithTooFewThenTheLevelIsLost()
    {
        Program.Start(data);
        // 150 coins pay one extra time of 100 and leave 50, too few for a second one.
        GameController.instance.PlayerCoins = 150;
        // The first shot starts the clock; the game's own setter leaves it one second.
        Play(0, shot + 1);
        LevelInformation.instance.SetGameTime(1f);
        // This is half a second past the one second left, so the clock reaches zero and the offer
        // opens.
        Program.Step(1.5f);
        Assert.Equal(IngameMenuController.IngameMenuState.EXTRATIME, IngameMenuController.currentIngameMenuState);

        Program.Execute("tap ExtraTimePanel/Popup/ButtonGetIt");
        Assert.Equal(IngameMenuController.IngameMenuState.NONE, IngameMenuController.currentIngameMenuState);
        // Extra time sets the clock to 20 seconds, and a frame may already have passed.
        Assert.InRange(LevelInformation.instance.GetCurrentGametimeAsFloat(), 19.9f, 20f);
        Assert.Equal(50, GameController.instance.PlayerCoins);

        // Out again, with 50 coins left: too few.
        LevelInformation.instance.SetGameTime(1f);
        Program.Step(1.5f);
        Program.Execute("tap ExtraTimePanel/Popup/ButtonGetIt");
        Assert.Equal(MenuControllerParent.MenuPopup.NOTENOUGHMONEY, MenuControllerParent.currentPopupOpened);
        // The clock stays at zero while the offer is open.
        Assert.Equal(0f, LevelInformation.instance.GetCurrentGametimeAsFloat());
        Assert.Equal(50, GameController.instance.PlayerCoins);

        // Closed, the popup lets the time to buy run out.
        Program.Step(0.5f);
        Program.Execute("tap PopupNotEnoughMoney(Clone)/ButtonClose");
        // This is one second past the offer's window.
        Program.Step(ExtraTimeController.TIME_TO_BUY_EXTRATIME + 1f);
        Assert.Equal(IngameMenuController.IngameMenuState.LOST, IngameMenuController.currentIngameMenuState);
        Assert.Equal(LevelState.GAMEOVER, LevelController.CurrentState);
        Assert.NotNull(GameObject.Find("LevelLostPanel/ButtonRestart"));
    }

    // The clock runs out while the pass flies: the extra time takes the level's 50 coins and the rest from the player's,
    // and the pass flies on. The next offer runs out while the ball lies at the knocked-down opponent: the lost level
    // gives it back to the second player.
    [Fact]
    public void ExtraTimeTakesTheLevelsCoinsFirstAndAnOfferRunOutWithTheBallMovingGivesTheBallBack()
    {
        Program.Start(data);
        GameController.instance.PlayerCoins = 150;
        Play(0, shot + 1);
        // There are 50 coins in the level and 150 held. The price of 100 takes all 50 from the
        // level and 50 from the player, leaving 100.
        LevelController.instance.SetCoinsCurrentLevel(50);
        LevelInformation.instance.SetGameTime(0.1f);
        Program.Step(0.5f);
        Program.Execute("tap ExtraTimePanel/Popup/ButtonGetIt");
        Assert.Equal(0, LevelController.instance.GetCoinsCurrentLevel());
        Assert.Equal(100, GameController.instance.PlayerCoins);

        // Plays up to, not with, the line of the second shot.
        Play(shot + 1, Array.FindIndex(PlayTxt, l => l.StartsWith("drag 1108 144 1168 168")));
        Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);
        LevelInformation.instance.SetGameTime(0.1f);
        Program.Step(ExtraTimeController.TIME_TO_BUY_EXTRATIME + 1.5f);
        Assert.Equal(IngameMenuController.IngameMenuState.LOST, IngameMenuController.currentIngameMenuState);
        Assert.Equal(LevelState.GAMEOVER, LevelController.CurrentState);
        // The ball is back within one unit of the second player.
        Assert.InRange(LevelController.instance.ball.transform.position.x - GameObject.Find("Player2").transform.position.x, -1f, 1f);
    }

    // Where the left (0) or right (1) edge of the view meets the pitch.
    private static float Edge(float viewport)
    {
        // This is measured at depth 10 in front of the camera. The camera has a field of view, so
        // another depth would give another x.
        return Camera.main.ViewportToWorldPoint(new Vector3(viewport, 0.5f, 10f)).x;
    }

    [Fact]
    public void TheIntroHandsOverToTheNormalCameraThatScrollsAndZoomsWithinTheLevelAndTheGoalCameraShowsTheGoal()
    {
        Program.Start(data);
        Play(0, level + 1);
        // Waits at most 150 frames for the level scene, so a failed load ends in the asserts, not
        // in a hang.
        for (int i = 0; i < 150 && Application.loadedLevelName != "Chapter_1_Level_1"; i++)
        {
            Program.Step(Program.Frame);
        }
        Program.Step(Program.Frame);
        Camera cam = Camera.main;
        NormalCamera normal = cam.GetComponent<NormalCamera>();
        Assert.True(cam.GetComponent<IntroCamera>().enabled);
        Assert.False(normal.enabled);
        Play(level + 1, shot);
        Assert.False(cam.GetComponent<IntroCamera>().enabled);
        Assert.True(normal.enabled);
        // The normal camera starts at the level's left border, x 0, to two decimals.
        Assert.Equal(0f, Edge(0f), 2);

        // A finger on the pitch drags the view along, up to the level's right border; a held arrow key scrolls back.
        float x = cam.transform.position.x;
        Program.Execute("drag 700 400 600 400");
        // A 100 pixel drag to the left moves the view 2 to 4 units right.
        Assert.InRange(cam.transform.position.x - x, 2f, 4f);
        Program.Execute("drag 1100 400 300 400");
        // An 800 pixel drag overshoots, and the view stops with its right edge at the border.
        Assert.Equal(Level.Width, Edge(1f), 2);
        Host.Key(KeyCode.LeftArrow, true);
        Program.Step(0.5f);
        Host.Key(KeyCode.LeftArrow, false);
        // Held for half a second, the arrow scrolls 3 units back, which is 6 units a second.
        Assert.Equal(Level.Width - 3f, Edge(1f), 1);

        // Spread fingers zoom in to the closest zoom; pinched together they zoom out until the level fills the view.
        Program.Execute("pinch 640 400 100 1000 0.33");
        // 40 is the closest zoom, and spreading further does not go below it.
        Assert.Equal(40f, cam.fieldOfView);
        Program.Execute("pinch 640 400 1000 100 0.33");
        // This gives the zoom-out time to settle.
        Program.Step(0.2f);
        Assert.Equal(0f, Edge(0f), 1);
        Assert.Equal(Level.Width, Edge(1f), 1);

        // The README's shots score: the goal camera closes in on the goal.
        Play(shot, Array.FindLastIndex(PlayTxt, l => l.StartsWith("drag")) + 1);
        for (int i = 0; i < 150 && LevelController.CurrentState != LevelState.GOAL; i++)
        {
            Program.Step(Program.Frame);
        }
        // This gives the goal camera time to reach its place.
        Program.Step(1.5f);
        Assert.True(cam.GetComponent<GoalCamera>().enabled);
        Assert.False(normal.enabled);
        Assert.Equal(50f, cam.fieldOfView);
        Assert.InRange(cam.transform.position.x - GameObject.Find("Goal").transform.position.x, -0.1f, 0.1f);
    }

    [Fact]
    public void TheHudShowsTheClockTheCoinsAndThePlayersLeftAsTheMatchGoesOn()
    {
        Program.Start(data);
        GameController.instance.PlayerCoins = 150;
        // Plays up to, not with, the first shot, so the added objects exist before the ball moves.
        Play(0, shot);
        // A display of the players left on the HUD, and a coin on the pass's way, as a level scene holds them.
        GameObject display = Obj("PlayersLeftDisplay", GameObject.Find("HUD").transform, -3f, 4.3f);
        Text("PlayerDisplayNumber", display.transform);
        display.AddComponent<PlayersLeftDisplay>();
        // The coin sits at x 5, on the first shot's path.
        GameObject coin = Img("Coin", null, 5f, 0.5f, 0.5f, 0.5f);
        // The collider is a trigger, so the ball collects the coin without being stopped.
        coin.AddComponent<BoxCollider2D>().isTrigger = true;
        Add<Collectable>(coin, "collectSounds", new AudioClip[0]);
        // One frame lets the HUD read the new display.
        Program.Step(Program.Frame);
        Assert.Equal("2", Shown("PlayerDisplayNumber"));
        Assert.Equal("150", Shown("CoinText"));

        Program.Execute(PlayTxt[shot]);
        Program.Step(1f);
        // The coin on the way adds one: 150 + 1.
        Assert.Equal("151", Shown("CoinText"));
        // The clock has two digit fields, e.g. 7 seconds shows "0" and "7".
        string clock = Shown("HUDTimeSeconds1") + Shown("HUDTimeSeconds2");
        Assert.Equal(LevelInformation.instance.GetGametimeSeconds().ToString("00"), clock);

        // A spike falls on the first player.
        GameObject spike = Obj("Spike", null, 3f, 3f);
        spike.AddComponent<BoxCollider2D>().isTrigger = true;
        // The rigidbody lets gravity pull the spike down onto the first player.
        spike.AddComponent<Rigidbody2D>();
        spike.AddComponent<SpikeCollision>();
        Program.Step(2f);
        Assert.Equal("1", Shown("PlayerDisplayNumber"));
        // Two seconds later the clock shows other seconds.
        Assert.NotEqual(clock, Shown("HUDTimeSeconds1") + Shown("HUDTimeSeconds2"));
        Assert.Equal(LevelInformation.instance.GetGametimeSeconds().ToString("00"), Shown("HUDTimeSeconds1") + Shown("HUDTimeSeconds2"));
    }
}
