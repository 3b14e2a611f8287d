/*
 * Fills one row of a highscore table for the level given by chapterID and levelID. The row shows
 * the level number, up to three cup sprites, the best time as minutes, seconds and hundredths, and
 * a score derived from that time. Child text and sprite components are looked up by name in Start.
 * Update redraws the row when the current chapter changes, when the stored time for the current
 * level changes, or while HighscoreController.updateHighscorePanels is set. It highlights the row
 * when an in-game menu exists and the row matches the current chapter and level.
 */
using UnityEngine;

public class HighscoreDisplay : MonoBehaviour {
	int currentChapter;
	int currentLevel;
	
	/// <summary>
	/// Chooses which level's data the row shows; the current chapter and level are compared with
	/// them only for highlighting.
	/// </summary>
	[SerializeField] int chapterID;
	[SerializeField] int levelID;

	GameObject timeHolder;
	CCText LevelNumber;
	CCText MinutesText;
	CCText SecondsText;
	CCText MillisecondsText;
	CCText Doublepoint1;
	CCText Doublepoint2;
	CCText highscoreScore_Text;
	
	Color highlightColor;

	Sprite emptyCup;
	Sprite fullCup;
	

	SpriteRenderer Line;
	SpriteRenderer Cup1;
	SpriteRenderer Cup2;
	SpriteRenderer Cup3;
	
	float highscoreTime;
	int highscoreScore;
	string minutes = "00";
	string seconds = "00";
	string milliseconds = "00";

	int minutesAlsInt;
	int secondsAlsInt;
	int millisecondsAlsInt;

	void Start () {
		// Opaque blue with channels 2, 152 and 223 out of 255.
		highlightColor = new Color(2.0f/255f, 152f/255f, 223.0f/255.0f, 255.0f/255.0f);
		// These track the player's current position. They drive change detection and highlighting,
		// not which data the row shows.
		currentChapter = GameController.instance.currentChapter;	
		currentLevel = GameController.instance.currentLevel;		

		LevelNumber = transform.FindChild("LevelNumber").GetComponent<CCText>();		
		LevelNumber.Text = levelID.ToString();

		highscoreScore_Text = transform.FindChild("Score").GetComponent<CCText>();		

		timeHolder = transform.FindChild("TimeHolder").gameObject;
		MinutesText = timeHolder.transform.FindChild("MinutesText").GetComponent<CCText>();
		SecondsText = timeHolder.transform.FindChild("SecondsText").GetComponent<CCText>();
		MillisecondsText = timeHolder.transform.FindChild("MillisecondsText").GetComponent<CCText>();
		Doublepoint1 = timeHolder.transform.FindChild("Doublepoint1").GetComponent<CCText>();
		Doublepoint2 = timeHolder.transform.FindChild("Doublepoint2").GetComponent<CCText>();
		
		Line = GetComponent<SpriteRenderer>();
		Cup1 = transform.FindChild("Cup1").GetComponent<SpriteRenderer>();
		Cup2 = transform.FindChild("Cup2").GetComponent<SpriteRenderer>();
		Cup3 = transform.FindChild("Cup3").GetComponent<SpriteRenderer>();
		
		emptyCup = SpriteLoader.GetSprite("screens_general", "highscore_cup_empty", false);
		fullCup = SpriteLoader.GetSprite("screens_general", "highscore_cup_full", false);

		UpdateHighScore();
		UpdateScore();
	}
	
	void Update () {
		if (currentChapter != GameController.instance.currentChapter) {
			currentChapter = GameController.instance.currentChapter;
			UpdateHighScore();
			UpdateScore();
		}
		// Watches the current level's stored time, so a change there redraws this row even when
		// the row shows another level.
		if (highscoreTime != GameController.instance.GetTime(currentChapter,currentLevel)) {
			highscoreTime = GameController.instance.GetTime(currentChapter,currentLevel);
			UpdateHighScore();
			UpdateScore();	
			
		}
		// Reapplied every frame while the row matches the current level.
		if(IngameMenuController.instance != null && currentChapter == chapterID && currentLevel == levelID) {
			HighlightLine();
		}
		
		// While the flag stays set, the row redraws on every frame.
		if(HighscoreController.updateHighscorePanels && gameObject.activeInHierarchy) {
			UpdateHighScore();
			UpdateScore();
		}
	}

	void UpdateHighScore() {

		// A cup count from 0 to 3 sets how many cups show as full; any other value leaves the
		// sprites as they were.
		int tmpCups = GameController.instance.GetCups(chapterID,levelID);

			switch(tmpCups){
			case 0:
					Cup1.sprite = emptyCup;
					Cup2.sprite = emptyCup;
					Cup3.sprite = emptyCup;
				break;
			case 1:
				Cup1.sprite = fullCup;
				Cup2.sprite = emptyCup;
				Cup3.sprite = emptyCup;
				break;
			case 2:
					Cup1.sprite = fullCup;
					Cup2.sprite = fullCup;
					Cup3.sprite = emptyCup;
					break;
			case 3:
					Cup1.sprite = fullCup;
					Cup2.sprite = fullCup;
					Cup3.sprite = fullCup;
					break;
			}

		float tmpTime = GameController.instance.GetTime(chapterID,levelID);

			// A stored time of exactly 0 means no time has been recorded, so dashes are shown.
			if (tmpTime != 0.0f){
				if (tmpTime < 600.0f){
					// Minutes get a leading zero below 600 s, which is 10 minutes; 75.4 s gives
					// 01.
					minutes = "0" + ((int)tmpTime / 60).ToString();
				} else{
					minutes = ((int)tmpTime / 60).ToString();
				}

				// Example with 75.4: (int)75 % 60 = 15, which is not below 10, so the seconds read
				// 15.
				if ((int)tmpTime % 60 < 10.0f){
					seconds = "0" + ((int)(tmpTime % 60.0f)).ToString();
				}else{
					seconds = ((int)(tmpTime % 60.0f)).ToString();
				}
				
				// Hundredths come from the rounded fractional part: 75.4 gives 40, and 75.07 gives
				// 7, padded to 07.
				if  (Mathf.RoundToInt((tmpTime - Mathf.Floor(tmpTime)) * 100.0f) < 10.0f){
					milliseconds = "0" + Mathf.RoundToInt((tmpTime - Mathf.Floor(tmpTime)) * 100.0f).ToString();
				}else{
					milliseconds = Mathf.RoundToInt((tmpTime - Mathf.Floor(tmpTime)) * 100.0f).ToString();
				}
				// A fraction of .995 or more rounds to 100 and is shown as 00, without carrying
				// into the seconds.
				if (milliseconds == "100"){
					milliseconds = "00";
				}

				MinutesText.Text = minutes;
				SecondsText.Text = seconds;
				MillisecondsText.Text = milliseconds; 		
			}else{
				MinutesText.Text = "--";
				SecondsText.Text = "--";
				MillisecondsText.Text = "--"; 				
			}
	}

	void UpdateScore() {
		// The score is the time in hundredths of a second: 75.4 s scores 7540.
		highscoreScore = Mathf.RoundToInt(GameController.instance.GetTime(chapterID, levelID) * 100.0f);
		highscoreScore_Text.Text = highscoreScore.ToString();
	}

	void HighlightLine (){  				
  				Line.color = highlightColor;  
  				LevelNumber.Color = Color.white;
  				MinutesText.Color = Color.white;
  				SecondsText.Color = Color.white;
  				MillisecondsText.Color = Color.white;
  				Doublepoint1.Color = Color.white;
  				Doublepoint2.Color = Color.white;
  				highscoreScore_Text.Color = Color.white;
	}
}
