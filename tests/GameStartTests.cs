using System;
using System.IO;
using System.Linq;
using Example;
using galrerel;
using UnityEngine;
using Xunit;
using static Typed;

// The game started as the README says: the example host's scenes, its frame loop and its input path.
public class GameStartTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so every test begins its own process under this
    /// name and gets the directory its save data goes to.
    /// </summary>
    private readonly string data = NewProcess.Begin("gamestart");

    [Fact]
    public void TheStartedGameReachesTheMainMenuWithItsSaveGameStringsAndServices()
    {
        Program.Start(data);
        // A step of one second runs the frames that take the start scene on to the main menu,
        // which the asserts below need.
        Program.Step(1f);

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(File.Exists(Path.Combine(data, "saveData.xml")));
        Assert.Equal("Free", Language.Get("T_FREE"));
        Assert.NotNull(GameObject.Find("galrerel::BillingManager"));
        Assert.IsType<miberen.BillingBackendDummy>(BillingManager.Instance.GetModule("MyBillingModule"));
        Assert.IsType<miberen.AdBackendDummy>(AdManager.Instance.GetModule("MyAds01"));
        // The menu asks for the analytics permission at once.
        Assert.NotNull(GameObject.Find("ButtonYes"));
    }

    // A line the host can't read (an argument missing, not a number, no such key) is reported, moves nothing, and the
    // lines after it run.
    [Fact]
    public void ABadCommandLineIsReportedAndTheNextLinesRun()
    {
        Program.Start(data);
        foreach (string bad in new[] { "touch 100", "wait x", "key NoSuchKey", "stick left 0.5" })
        {
            // A line that can't be read still returns true, so a script goes on to its next line.
            Assert.True(Program.Execute(bad));
        }
        // The stick line was rejected, so the axis it names must still read 0.
        Assert.Equal(0f, Input.GetAxis("Joystick Left Stick X"));

        Run("wait 1", "tap ButtonYes", "wait 1");
        Assert.Null(GameObject.Find("ButtonYes"));
    }

    [Fact]
    public void TheReadmeInputOpensTheFirstLevelFromTheMainMenuAndShootsTheBall()
    {
        Program.Start(data);
        // The first level is loaded and idle here. The drag line is executed by hand below so the
        // ball can be measured before and after it.
        Play("", "drag");
        Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
        Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
        Vector3 before = LevelController.instance.ball.transform.position;

        Program.Execute(PlayTxt.First(l => l.StartsWith("drag")));
        // In 0.2 s the ball has to cover more than 1 in x.
        Program.Step(0.2f);

        Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);
        Vector3 after = LevelController.instance.ball.transform.position;
        Assert.True(after.x - before.x > 1f, "the ball flew from " + before + " to " + after);
    }

    [Fact]
    public void TheSaveGameIsReadBackWhenTheGameStartsAgain()
    {
        Program.Start(data);
        GameController.instance.PlayerCoins = 777;
        GameController.instance.UnlockLevel(1, 2);

        // The next start reads the same data directory, so the coins and the unlock must already
        // be written when the first process ends.
        NewProcess.Again();
        Program.Start(data);

        Assert.Equal(777, GameController.instance.PlayerCoins);
        Assert.True(GameController.instance.CheckLevelUnlockStatus(1, 2));
    }

    [Fact]
    public void ThePauseMenuLeadsBackToTheMainMenuWhoseButtonsAnswer()
    {
        Program.Start(data);
        Play("", "drag");
        Program.Execute("tap ButtonPause");
        Program.Execute("wait 1");
        Program.Execute("tap PauseMenuPanel/ButtonMainMenu");
        // Four seconds, for the scene change out of the level.
        Program.Execute("wait 4");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(MenuController.MenuState.LEVELSELECTION, MenuController.instance.currentMenuState);

        Program.Execute("tap LevelSelectionPanel/ButtonBack/ButtonBack");
        Program.Execute("wait 1");
        Assert.Equal(MenuController.MenuState.CHAPTERSELECTION, MenuController.instance.currentMenuState);
    }

    // The main menu loaded again brings a second GameController, which destroys itself in its Awake: it must not run a
    // frame, or its resize check disposes the ad manager that the first one set up.
    [Fact]
    public void TheWonLevelLeadsBackToTheMainMenuWithTheAdManagerAsTheFirstStartSetItUp()
    {
        Program.Start(data);
        Play("");
        miberen.AdConnector banner = AdManager.Instance.GetModule("MyAds01");
        Assert.IsType<miberen.AdBackendDummy>(banner);

        Run("tap LevelFinishPanel/ButtonMainMenu", "wait 2");

        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The same module object, not an equal one: the second start must not replace what the
        // first set up.
        Assert.Same(banner, AdManager.Instance.GetModule("MyAds01"));
    }
}
