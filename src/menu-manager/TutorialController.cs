using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
    private const string TUTORIAL_ID = "Tutorial";

    public PopupBase tutorialPopup;

    // The level's tutorial comes up once the match has started and the player can first act; a tap, the back key or
    // Enter closes it.
    void Update()
    {
        if (tutorialPopup.GetShow())
        {
            if (InputController.instance.TouchDown(0) || InputController.ControlBack || InputController.ControlEnterDown)
            {
                enabled = false;
                tutorialPopup.Hide();
            }
        }
        else if (LevelController.CurrentState == LevelState.IDLE && IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE)
        {
            if (ShowForTheFirstTime(TUTORIAL_ID))
            {
                tutorialPopup.Show();
            }
            else
            {
                enabled = false;
            }
        }
    }

    // True only the first time: the save game's tutorial data remembers each tutorial that was shown.
    public static bool ShowForTheFirstTime(string tutorialId)
    {
        List<TutorialSaveData> tutorials = GameController.instance.GetTutorialSaveData();
        TutorialSaveData tutorial = tutorials.Find(t => t.id == tutorialId);
        if (tutorial == null)
        {
            tutorial = new TutorialSaveData();
            tutorial.id = tutorialId;
            tutorials.Add(tutorial);
        }
        else if (tutorial.timesShowed > 0)
        {
            return false;
        }
        tutorial.timesShowed++;
        GameController.instance.WriteSaveGame();
        return true;
    }
}
