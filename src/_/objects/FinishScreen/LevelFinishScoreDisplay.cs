/*
 * Each time it is enabled, shows the localized score label followed by the game time times 100.
 */
using UnityEngine;

public class LevelFinishScoreDisplay : MonoBehaviour {
	
	private CCText scoreDisplay;
	
	
	// Use this for initialization
	void Start () {
		


	}
	
	private void OnEnable ()
	{
		scoreDisplay = transform.GetComponent <CCText> ();
		
		// A game time of 12.346 gives 1234.6, rounded to 1235.
		int displayedScore = Mathf.RoundToInt (LevelInformation.instance.GetCurrentGametimeAsFloat () * 100);
		string scoreText = TBLocalization.Instance.Get ("T_SCORE", scoreDisplay);
        scoreDisplay.Text = scoreText + " : " + displayedScore.ToString();
	}
	


}
