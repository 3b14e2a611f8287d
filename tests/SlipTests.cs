using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Typed;

// The slips of issue 11 that stopped the game when it was played, each played through the example's scenes.
public class SlipTests
{
    private readonly string data = NewProcess.Begin("slips");
    // The stack traces of the exceptions that the game logged.
    private readonly List<string> exceptions = new List<string>();

    public SlipTests()
    {
        // Only exceptions are kept. Tests look for a class name in their stack traces.
        Application.RegisterLogCallback((message, stackTrace, type) =>
        {
            if (type == LogType.Exception)
            {
                exceptions.Add(stackTrace);
            }
        });
    }

    // 11.1 and 11.5: in level 1's VS popup the time ball, played once before, costs 100 coins that the player lacks;
    // the not-enough-money popup's "Like us" gives them, and closing the popup leaves the level as it was. So does
    // closing the coin shop that the HUD's "+" opens during PlayTxt: the next shot flies.
    [Fact]
    public void ClosingABuyingPopupInALevelLeavesTheMatchAsItWas()
    {
        Program.Start(data);
        GameController.SetBallUsedForFree((int)BallType.TIME);
        Play("", "tap StartButton");
        Program.Execute("tap BallShopButton0");
        Program.Execute("tap BallShopButton0");
        Program.Execute("wait 1");
        Assert.Equal(MenuControllerParent.MenuPopup.NOTENOUGHMONEY, MenuControllerParent.currentPopupOpened);
        Program.Execute("tap PopupNotEnoughMoney(Clone)/ButtonHolder/ButtonLeft");
        Program.Execute("tap PopupNotEnoughMoney(Clone)/ButtonClose");
        Program.Execute("wait 1");
        // 100 coins came from "Like us" alone.
        Assert.Equal(100, GameController.instance.PlayerCoins);
        Assert.DoesNotContain(exceptions, e => e.Contains("ExtraTimeController"));
        Assert.Equal(LevelState.IDLE, LevelController.CurrentState);

        Program.Execute("tap BallShopButton1");
        Play("tap StartButton", "drag");
        Program.Execute("tap CoinPlus");
        Program.Execute("wait 1");
        Program.Execute("tap CoinShop/ButtonClose");
        Program.Execute("wait 1");
        // Replays the first shot in PlayTxt. The ball must be moving after 0.2 s.
        Program.Execute(PlayTxt.First(l => l.StartsWith("drag")));
        Program.Step(0.2f);
        Assert.Equal(LevelState.BALLMOVING, LevelController.CurrentState);
    }

    // 11.2 and the example's menu music: the music toggle silences it, and it stays silent at the next start.
    [Fact]
    public void TheMusicToggleSilencesTheMenuMusic()
    {
        Program.Start(data);
        Run("wait 1", "tap ButtonYes", "wait 1", "tap MainMenuPanel/ButtonOptions", "wait 1", "tap ButtonToggleMusic", "wait 1");
        Assert.Equal(0f, MenuMusic().volume);

        NewProcess.Again();
        // The second start uses the same data folder, so the silence must come from what was saved
        // there.
        Program.Start(data);
        Assert.Equal(0f, MenuMusic().volume);
    }

    private static AudioSource MenuMusic()
    {
        // Single throws unless exactly one source plays MenuMusic.
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "MenuMusic");
    }

    // 11.3: a resize while the game has focus fits the level's HUD to the new screen.
    [Fact]
    public void TheScreenIsFitToANewSizeWhileTheGameHasFocus()
    {
        Program.Start(data);
        Play("", "tap StartButton");
        // Focus is set first, as the resize must be fitted while the game has focus.
        Host.ApplicationFocus(true);
        Host.SetScreenSize(1024, 768);
        Program.Step(0.5f);
        float x = GameObject.Find("GUI Camera").camera.WorldToViewportPoint(GameObject.Find("CoinDisplayHolder").transform.position).x;
        // The size is restored before the assert, so a failure does not leave the screen at 1024 x
        // 768.
        Host.SetScreenSize(1280, 720);
        // Compared after rounding to two decimal places.
        Assert.Equal(0.15, x, 2);
    }

    // 11.4: the only player who has shot yet is killed by spikes (placed into the level, with the trigger and the
    // body that their script's messages need) while the ball flies; the pad calls the ball back to the player left.
    [Fact]
    public void TheBallGoesBackToThePlayerLeftWhenTheOnlyShooterWasKilledBySpikes()
    {
        Program.Start(data);
        Play("", "drag");
        Program.Execute("drag 1108 144 1050 200 0.5");
        Program.Step(0.3f);
        GameObject spikes = new GameObject("Spikes");
        spikes.transform.position = GameObject.Find("Player1").transform.position + new Vector3(0f, 0.5f, 0f);
        spikes.AddComponent<BoxCollider2D>().isTrigger = true;
        // No gravity, so the spikes stay where they were placed.
        spikes.AddComponent<Rigidbody2D>().gravityScale = 0f;
        spikes.AddComponent<SpikeCollision>();
        Program.Step(0.5f);
        // Find returns null once Player1 has been destroyed.
        Assert.Null(GameObject.Find("Player1"));

        Program.Execute("touch 1108 144");
        Assert.Equal("Player2", LevelController.instance.currentPlayer.transform.parent.name);
    }

    // 11.6: a level asks for an interstitial for the loading screen after it; on this machine the answer is "no fill",
    // which nobody has to listen to, and the game goes on without an ad; nor need anyone listen for a rewarded video.
    [Fact]
    public void ALevelRequestsAnInterstitialAndGoesOnAfterTheNoFillAnswer()
    {
        int noFill = 0;
        // Subscribed only around the second level's start, so only that level's no-fill is
        // counted.
        InterstitialController.InterstitialEvent count = () => noFill++;
        Program.Start(data);
        Play("", "tap StartButton");
        Assert.DoesNotContain(exceptions, e => e.Contains("InterstitialController"));

        InterstitialController.OnInterstitialFailedToLoad += count;
        Program.Execute("tap LevelSelectionButton");
        Program.Execute("wait 2");
        Play("tap LevelButtons/ButtonLevel_1", "tap StartButton");
        InterstitialController.OnInterstitialFailedToLoad -= count;
        Assert.Equal(1, noFill);
        Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
        Program.Execute("native galrerel::InterstitialManager fireOnRewardedInterstitialReceived SuperSonicInterstitial#5");
        Assert.DoesNotContain(exceptions, e => e.Contains("InterstitialController"));
    }

    // 11.7 and the example's tutorial: level 1's tutorial, shown the first time once the match has started, pauses
    // it; a tap (example/PlayTxt.txt's), the back key or Enter closes it, and the level plays on.
    [Fact]
    public void TheFirstLevelsTutorialClosesOnATapTheBackKeyOrEnter()
    {
        foreach (string close in new[] { PlayTxt.First(l => l.StartsWith("touch")), "key Escape", "key Return" })
        {
            NewProcess.Again();
            // Each closing input gets its own data folder under data, so what one run saves cannot
            // change the next.
            Program.Start(Path.Combine(data, close));
            Play("", "touch");
            PopupBase tutorial = UnityEngine.Object.FindObjectOfType<TutorialController>().tutorialPopup;
            Assert.True(tutorial.GetShow());
            Assert.Equal(LevelState.PAUSE, LevelController.CurrentState);

            Program.Execute(close);
            Program.Execute("wait 1");
            Assert.False(tutorial.GetShow());
            Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
        }
    }
}
