using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
    private const string TUTORIAL_ID = "Tutorial";

    public PopupBase tutorialPopup;

    // The level's tutorial comes up once the player can first act.
    void Update()
    {
        if (LevelController.CurrentState == LevelState.IDLE)
        {
            enabled = false;
            if (ShowForTheFirstTime(TUTORIAL_ID))
            {
                tutorialPopup.Show();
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
