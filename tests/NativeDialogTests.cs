using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The native dialogs: the game asks the device's Java side for them and waits for the answer that Android sends back
// with UnitySendMessage, here the example's native command.
public class NativeDialogTests
{
    private readonly string data = Path.Combine(Path.GetTempPath(), "native-" + Guid.NewGuid().ToString("N"));

    public NativeDialogTests()
    {
        Host.Reset();
        Host.SetDataFolder(data);
        ButtonBase.buttonsAllowed = true;
    }

    private static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    [Fact]
    public void TheInfoDialogHoldsTheMenuUntilTheDeviceAnswers()
    {
        Program.Start(data);
        Play("wait 1", "tap ButtonYes", "wait 1", "tap MainMenuPanel/ButtonOptions", "wait 1", "tap ButtonInfo", "wait 1");
        Assert.False(ButtonBase.buttonsAllowed);

        Play("native galrerel::DialogManager fireOnDialogButtonPressed MyInfoDialog#0", "tap ButtonClose", "wait 1", "tap MainMenuPanel/ButtonPlay", "wait 1");

        Assert.Equal(MenuController.MenuState.TEAMSELECTION, MenuController.instance.currentMenuState);
    }
}
