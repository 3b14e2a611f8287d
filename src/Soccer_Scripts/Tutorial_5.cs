using UnityEngine;

/// <summary>
/// Shows the tutorial popup for the id Tutorial_5, but only the first time ever.
/// </summary>
public class Tutorial_5 : MonoBehaviour
{
	public void ShowTutorial()
	{
		if (TutorialController.ShowForTheFirstTime("Tutorial_5"))
		{
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.TUTORIAL);
		}
	}
}
