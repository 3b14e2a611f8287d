using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Typed;

// The native dialogs: the game asks the device's Java side for them and waits for the answer that Android sends back
// with UnitySendMessage, here the example's native command.
public class NativeDialogTests
{
    private readonly string data = NewProcess.Begin("native");

    [Fact]
    public void TheInfoDialogHoldsTheMenuUntilTheDeviceAnswers()
    {
        Program.Start(data);
        Run("wait 1", "tap ButtonYes", "wait 1", "tap MainMenuPanel/ButtonOptions", "wait 1", "tap ButtonInfo", "wait 1");
        // The open dialog blocks all buttons until its answer comes.
        Assert.False(ButtonBase.buttonsAllowed);

        // This is the answer for the info dialog's button 0, as Android would send it. Only after
        // it do the taps work.
        Run("native galrerel::DialogManager fireOnDialogButtonPressed MyInfoDialog#0", "tap ButtonClose", "wait 1", "tap MainMenuPanel/ButtonPlay", "wait 1");

        Assert.Equal(MenuController.MenuState.TEAMSELECTION, MenuController.instance.currentMenuState);
    }

    private void Restart()
    {
        NewProcess.Again();
        Program.Start(data);
    }

    // The rate-me dialog asks once the timeout that it set has passed (here made to have passed).
    private static void LetTheTimeoutPass()
    {
        PlayerPrefs.SetString("MyRateMe.miberen.ratemedialog.nextNotificationTime", "1");
    }

    [Fact]
    public void TheRateMeAnswersAtLevel5AreRememberedAcrossARestart()
    {
        Program.Start(data); // the first start sets the first timeout
        LetTheTimeoutPass();
        Restart();
        // The level is unlocked so that its button loads it.
        GameController.instance.UnlockLevel(1, 5);
        // The README's path and shots, to level 5 and its finish panel, which asks for the rating.
        Run(PlayTxt.Select(l => l.Replace("ButtonLevel_1", "ButtonLevel_5")).ToArray());
        Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
        Assert.False(ButtonBase.buttonsAllowed);
        // Button 1 makes the dialog ask again after the next timeout.
        Run("native galrerel::DialogManager fireOnDialogButtonPressed MyRateMe#1", "tap LevelFinishPanel/ButtonPlay", "wait 3");
        Assert.Equal("Chapter_1_Level_6", Application.loadedLevelName);

        Restart();
        Assert.False(GameController.instance.onDefaultRequestClicked()); // later: not before the next timeout
        LetTheTimeoutPass();
        Restart();
        Assert.True(GameController.instance.onDefaultRequestClicked());
        // Button 0 rates, and after it no timeout asks again.
        Run("native galrerel::DialogManager fireOnDialogButtonPressed MyRateMe#0");
        LetTheTimeoutPass();
        Restart();
        Assert.False(GameController.instance.onDefaultRequestClicked()); // rated: never again
    }
}
