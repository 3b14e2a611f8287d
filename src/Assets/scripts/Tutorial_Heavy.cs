/*
 * Shows the tutorial popup for the id Tutorial_Heavy, but only the first time that id is ever
 * asked for.
 */
using UnityEngine;

public class Tutorial_Heavy : MonoBehaviour
{
    public void ShowTutorial()
    {
        if (TutorialController.ShowForTheFirstTime("Tutorial_Heavy"))
        {
            MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.TUTORIAL);
        }
    }
}
