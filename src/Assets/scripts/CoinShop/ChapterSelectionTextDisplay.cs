/*
 * Shows the title of the chapter centred in the scroller and keeps GameController.currentChapter
 * equal to it. Start chooses which chapter to scroll to first, and Update rewrites the text
 * whenever the selection changes.
 */
using UnityEngine;

public class ChapterSelectionTextDisplay : MonoBehaviour
{
	private ScrollSelection scrollSelection;
	private GameObject selectedObject;
	private CCText text;
	
	void Start()
	{
		text = transform.GetComponent<CCText>();
		scrollSelection = transform.parent.transform.FindChild("ChapterSelection").GetComponent<ScrollSelection>();

		if (MenuController.instance.GetLastMenu() == MenuController.MenuState.JERSEYSELECTION || MenuController.instance.GetLastMenu() == MenuController.MenuState.LEVELSELECTION) // selected Chapter for Perspective change from level or jersey
		{
			// currentChapter is 1-based while ScrollToItem takes a 0-based index, hence the -1.
			scrollSelection.ScrollToItem(GameController.instance.currentChapter-1, true);
		}
		else if (GameController.instance.unlockingChapter != 0)
		{
			scrollSelection.ScrollToItem(GameController.instance.GetLastUnlockedChapter() - 1,true);
		}
		else if(GameController.instance.currentChapter != GameController.instance.maxChapters)
		{
			// Without -1 this scrolls to the chapter after currentChapter, e.g. currentChapter 2
			// gives index 2, the third chapter; the last chapter is excluded so the index stays in
			// range.
			scrollSelection.ScrollToItem(GameController.instance.currentChapter, true); // go to unlocked chapter start from 0
		}
		else
		{
			scrollSelection.ScrollToItem(GameController.instance.currentChapter-1, true);
		}
	}
	
	void Update()
	{
		if (this.selectedObject != this.scrollSelection.selectedItem)
		{
			this.selectedObject = this.scrollSelection.selectedItem;
			UpdateText(selectedObject.GetComponent<SwipeSelectionItemChapterSelection>().myChapter);
		}
	}
	
	private void UpdateText(int itemID)
	{
		text.Text = TBLocalization.Instance.Get("T_LEVEL_PACK_TITLE_CUPS", text) + " " + itemID;
		// Selecting a tile also sets the game's current chapter, which other displays poll.
		GameController.instance.currentChapter = itemID;

	}
	
}
