/*
 * Pause button: on release, if the level is not already paused and game time remains, it blocks
 * camera scrolling, mutes audio and opens the pause menu.
 */
using UnityEngine;

public class PauseMenu : ButtonBase
{
    public PauseMenu()
    { }

    [SerializeField]
    GameObject MenuPause;

    NormalCamera cameraScript;

    protected override void OnButtonStart()
    {
        // Taken from the main camera; PauseButton depends on this having run first.
        cameraScript = Camera.main.GetComponent<NormalCamera>();
    }

    protected override void OnButtonUp()
    {
        PauseButton();
    }

    public void PauseButton()
    {        
        if (LevelController.CurrentState != LevelState.PAUSE && LevelInformation.instance.GetCurrentGametime() > 0)
        {
            cameraScript.BlockScrolling(true);
            Audio.Mute(true, 0);
            IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.PAUSE);
        }
    }
}
