/*
 * Polls GameController each frame and rewrites the localized chapter title only when the current
 * chapter number changes.
 */
using UnityEngine;

public class LevelSelectionChapterTextDisplay : MonoBehaviour {
	private CCText text;
	
	/// <summary>
	/// Starts at 0, so a nonzero chapter is written on the first Update; chapter 0 never triggers a
	/// write.
	/// </summary>
	private int currentChapter;

	// Use this for initialization
	void Start () {
		text = transform.GetComponent <CCText>();
	}
	
	// Update is called once per frame
	void Update () {
		if (currentChapter != GameController.instance.currentChapter) {
			currentChapter = GameController.instance.currentChapter;
			
			UpdateText (currentChapter);
		}
		
	}
	
	private void UpdateText (int chapterID) {
		text.Text = TBLocalization.Instance.Get ("T_LEVEL_PACK_TITLE_CUPS", text) + " " + chapterID.ToString ();
	}
	

}
