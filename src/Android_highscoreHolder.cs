/*
 * Swaps the normal highscore holder for the Android one, resets the scrollbar selection on Awake,
 * and refreshes saved scores on both Awake and each OnEnable.
 */
using UnityEngine;

public class Android_highscoreHolder : MonoBehaviour {
	
	[SerializeField] GameObject highscoreHolder_Normal;
	[SerializeField] GameObject highscoreHolder_Android;
	[SerializeField] GameObject scrollbarHighscore;
	
	void Awake ()
	{
		highscoreHolder_Normal.SetActive(false);
		highscoreHolder_Android.SetActive(true);
		scrollbarHighscore.GetComponent<Scrollbar>().SetNewSelection();
		
		GameController.instance.UpdateScoresInSaveGame(true);
	}
	
	void OnEnable ()
	{
		GameController.instance.UpdateScoresInSaveGame(true);
	}
	
}
