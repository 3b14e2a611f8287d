/*
 * Shows the localized chapter title with GameController.currentChapter, rewriting it only when
 * that number differs from the last one written.
 */
using UnityEngine;

public class CurrentCupTextboxDisplay : MonoBehaviour
{
	private CCText Text;
	private int currentChapter;

	void Start()
	{
		Text = this.GetComponent<CCText>();
	}

	void Update()
	{
		if (currentChapter != GameController.instance.currentChapter) 
		{
			currentChapter = GameController.instance.currentChapter;
			Text.Text = TBLocalization.Instance.Get("T_LEVEL_PACK_TITLE_CUPS", Text) + " " + currentChapter;
		}
	}
}
