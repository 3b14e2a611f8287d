using System;
using System.IO;
using UnityEngine;

// The tests share one process, where each start of the game would have a new one: a test begins with a new data
// folder, and before each start of the game the engine is reset and the game's static values that an earlier game
// left set go back to their first values.
public static class NewProcess
{
    public static string Begin(string name)
    {
        Again();
        // A GUID in "N" form, 32 hex digits, keeps the folders of different tests and runs apart.
        string data = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
        Host.SetDataFolder(data);
        return data;
    }

    public static void Again()
    {
        Host.Reset();
        // A dialog left open by an earlier game would otherwise block all buttons.
        ButtonBase.buttonsAllowed = true;
        MenuController.MenuBackButtonPressed = false;
        MenuController.MenuForwardButtonPressed = false;
        // Else loading the level of the last game counts as a restart, which keeps the (new game's unset) opponents.
        PersistentData.lastLoadedLevel = 0;
        NormalCamera.camZoomBeforeLevelEnded = -1f;
        ExtraTimeController.userHasNotBoughtExtratime = false;
        InterstitialController.interstitialCanBeShownInNextLoadingScreen = false;
        SoccerUtilities.ResetPhysic2DLayers();
    }
}
