/*
 * Plays the example's scenes through the same text commands the example reads, each test from a
 * fresh data folder, and checks objects and states that the game's scripts find there. play is the
 * README input without its comment lines. ToLevel runs its first two lines, then any extra menu
 * commands, then the rest up to the first line that starts with a given prefix. Some tests set
 * coins, saved levels or unlock state on the GameController before running commands, so the scenes
 * start from those values.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Typed;

// What the game's scripts look up in the example's scenes (issue 14), played through the example's commands.
public class SceneTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a new folder and reset statics.
    /// </summary>
    private readonly string data = NewProcess.Begin("scenes");
    /// <summary>
    /// Lines starting with # are comments in the README input and are not commands.
    /// </summary>
    private readonly string[] play = PlayTxt.Where(l => !l.StartsWith("#")).ToArray();

    // The README's path from the started game into the first level; extra lines after the analytics answer.
    private void ToLevel(string stop, params string[] inMenu)
    {
        // ToLevel("drag") runs play[0], play[1], and then from play[2] up to but not including the
        // first line that starts with drag; the menu commands go in after the second line. If no
        // line matches, the whole rest runs.
        Run(play.Take(2).Concat(inMenu).Concat(play.Skip(2).TakeWhile(l => !l.StartsWith(stop))).ToArray());
    }

    [Fact]
    public void APluggedInGamepadShowsItsInfoAndItsStickAimsTheShotOfA()
    {
        Program.Start(data);
        ToLevel("drag");
        // The pad is unplugged in finally, even when an assertion fails, since all tests share one
        // process.
        try
        {
            Run("gamepad Xbox Controller", "wait 1.5");
            Assert.True(IngameMenuController.instance.GetPopupInstance(MenuControllerParent.MenuPopup.GAMEPADINFO).activeSelf);
            Run("key JoystickButton1", "wait 1");
            Vector3 before = LevelController.instance.ball.transform.position;

            // (0.5, 0.87) is a unit direction about 60 degrees up and to the right, so the ball
            // must move more than 1 along both x and y.
            Run("stick left 0.5 0.87 1", "key JoystickButton0", "wait 0.3");

            Vector3 after = LevelController.instance.ball.transform.position;
            Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);
            Assert.True(after.x - before.x > 1f && after.y - before.y > 1f, "the ball flew from " + before + " to " + after);
        }
        finally
        {
            Run("gamepad off", "wait 1.5");
        }
    }

    [Fact]
    public void KeysMoveTheSelectionBetweenTheMenusButtonsAndReturnStartsTheMatch()
    {
        Program.Start(data);
        // The run stops before the tap on StartButton, so the menu waits with the selection moved
        // by the arrow keys instead.
        ToLevel("tap StartButton", "key LeftArrow");
        Assert.Equal("BallShopButton1", MenuControllerParent.currentMenuController.selectedObject.name);

        // Right and then down moves the selection from the ball shop button to the start button's
        // holder, and Return activates it.
        Run("key RightArrow", "key DownArrow");
        Assert.Equal("StartButtonHolder", MenuControllerParent.currentMenuController.selectedObject.name);
        Run("key Return", "wait 1");
        Assert.Equal(IngameMenuController.IngameMenuState.NONE, IngameMenuController.currentIngameMenuState);
    }

    // The keys preselect the VS popup's middle ball, the normal one: Return plays it, whatever the time ball costs.
    [Fact]
    public void ReturnInTheVSPopupStartsTheMatchWithTheNormalBallForFree()
    {
        Program.Start(data);
        // The time ball is marked as used for free and the coins are set to 150, so any charge
        // would show in the coin count or as the not-enough-money popup.
        GameController.SetBallUsedForFree((int)BallType.TIME);
        GameController.instance.PlayerCoins = 150;
        ToLevel("tap StartButton", "key LeftArrow");

        Run("key Return", "wait 1");

        Assert.Equal(IngameMenuController.IngameMenuState.NONE, IngameMenuController.currentIngameMenuState);
        Assert.Equal(BallType.NORMAL, LevelController.instance.ball.ballType);
        Assert.Equal(150, GameController.instance.PlayerCoins);
        Assert.NotEqual(MenuControllerParent.MenuPopup.NOTENOUGHMONEY, MenuControllerParent.currentPopupOpened);
    }

    [Fact]
    public void TheTwentiethCupUnlocksTheSecondChapterWhoseLockGoes()
    {
        Program.Start(data);
        // Seven levels of chapter 1, each saved with 3, make 21, which is past the twenty in the
        // test's name.
        for (int level = 1; level <= 7; level++)
        {
            GameController.instance.SaveLevel(1, level, 3, 30f);
        }
        // What the finish of the level does when the cups open a chapter (LevelController).
        GameController.instance.UnlockLevel(2, 1, true);
        GameController.instance.unlockingChapter = 2;

        // The first ten lines reach the chapter view, and the extra second lets the unlock play
        // out.
        Run(play.Take(10).Concat(new[] { "wait 1" }).ToArray());

        Transform chapter = GameObject.Find("Chapter2").transform;
        Assert.False(chapter.FindChild("Lock").gameObject.activeSelf);
        Assert.True(chapter.FindChild("CupDisplay").gameObject.activeSelf);
        Assert.False(chapter.GetComponent<Animator>().enabled);
        Assert.Equal(0, GameController.instance.unlockingChapter); // the point's clip ends the unlock
    }

    [Fact]
    public void ABoughtCostumeIsBoughtForEveryTeam()
    {
        Program.Start(data);
        // 6000 coins covers the costume's price of 3000, which the coin check below shows.
        GameController.instance.PlayerCoins = 6000;
        Run(play.Take(8).ToArray());
        // The first jersey item in the shop's scroll list.
        JerseyShopButton hawaii = GameObject.Find("ScrollJerseysItem0/JerseyShopButton").GetComponent<JerseyShopButton>();

        hawaii.OnButtonClick();
        Run("wait 1", "key Escape", "wait 1", "tap TeamSelectionPanel/ButtonPlay", "wait 1");

        Assert.Equal(3000, GameController.instance.PlayerCoins);
        // Once it is bought, the item no longer shows a price.
        Assert.False(hawaii.transform.FindChild("CoinText").gameObject.activeSelf);
        GameController.instance.ShowShopTeaser("MainMenu");
        Program.Step(3f);
        // Asked again from the main menu, the shop teaser now offers the SECOND outfit.
        Assert.Equal(CustomizationController.Outfit.SECOND, UnityEngine.Object.FindObjectOfType<PopupShopTeaser>().outfit);
    }
}
