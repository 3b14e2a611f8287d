/*
 * Shows a chapter's cup score on the CCText on this object whenever it is enabled. It reads the
 * score from GameController's chapter set and rewrites the text only when the score differs from
 * the value shown last time.
 */
using UnityEngine;

public class CupScoreDisplay : MonoBehaviour {

	[SerializeField]
	int chapter;

	private int score;
    private int scoreBefore;
	private int levelScore;

	private CCText score_text;

	private int minutes;
	private int seconds;
	private int milliseconds;

	// Use this for initialization
	void Awake () {
		score_text = GetComponent<CCText>();
	}

    // Update is called once per frame
	void Update (){
	}

	void OnEnable() {
        GetCupScore();
        if (scoreBefore != score)
        {
            scoreBefore = score;        
            score_text.Text = scoreBefore.ToString();
            score = 0;
        }
        

	}

	void GetCupScore(){
		score = GameController.instance.GetChapterSet(chapter).score;
	}
}
