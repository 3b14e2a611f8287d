using UnityEngine;

/// <summary>
/// Shows the tutorial popup for the id Tutorial_4, but only the first time ever.
/// </summary>
public class Tutorial_4 : MonoBehaviour
{
	public void ShowTutorial()
	{
		if (TutorialController.ShowForTheFirstTime("Tutorial_4"))
		{
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.TUTORIAL);
		}
	}
}
