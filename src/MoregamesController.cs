/*
 * On back or Enter release, reports a play-button click for "MyMoreGames" to GameController and
 * closes that more-games view.
 */
using UnityEngine;
using galrerel;

public class MoregamesController : MonoBehaviour
{

	void Update ()
	{
		if (InputController.ControlBack || InputController.ControlEnterUp) {
			GameController.instance.OnPlayButtonClicked("MyMoreGames");
			miberen.AbstractManager<MoreGamesManager, miberen.MoreGamesConnector, MoreGamesManager.Delegate>.Instance.Close("MyMoreGames");
		}
	}
}
