using UnityEngine;

/// <summary>
/// Shows the cup count of the chapter that was current at Start; a later change to currentChapter
/// is not picked up.
/// </summary>
public class CupDisplay : MonoBehaviour
{
	private CCText cupNumberText;
	private int cupsPerChapter;
	private int lastCupsPerChapter;
	private int chapter;

	void Start()
	{
		chapter = GameController.instance.currentChapter;
		cupNumberText = transform.FindChild("TextCupNumbers").GetComponent<CCText>();
	}

	void Update()
	{
		if (lastCupsPerChapter != CalcCupsPerChapter())
		{
			lastCupsPerChapter = CalcCupsPerChapter();
			if (cupNumberText.enabled) {
				cupNumberText.Text = string.Empty + lastCupsPerChapter + " / 30";
			}
		} 
	}
	
	/// <summary>
	/// Calculates the cups per chapter (cups of all three leagues)
	/// </summary>
	/// <returns> cups per chapter</returns>
	private int CalcCupsPerChapter()
	{
		cupsPerChapter = 0;
		// i runs from 0 to 10 inclusive, which is 11 GetCups calls summed for this chapter.
		for (int i = 0; i <= 10; i++) // for all levels of the chapter
		{
			cupsPerChapter += GameController.instance.GetCups(chapter,i);
		}
	  	return cupsPerChapter;
	}
}
