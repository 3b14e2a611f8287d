/*
 * Draws the row of indicator points under the chapter scroller, one per chapter, using a selected
 * or unselected variant of either a point sprite or a lock sprite. Start finds the sibling
 * ChapterSelection scroller, the PointN sprite renderers and the ChapterN items. Update does
 * nothing until the scroller's selected item changes. It then rebuilds every sprite from the
 * chapters' lock states, marks the selected chapter, and starts the unlock animation for
 * GameController's unlockingChapter while disabling swiping. ChapterSelectionPointsUnlock turns
 * swiping back on when that animation ends.
 */
using UnityEngine;

public class ChapterSelectionPoints : MonoBehaviour
{
	private Sprite unselectedPoint;
	private Sprite selectedPoint;
	private Sprite unselectedLock;
	private Sprite selectedLock;
	private ScrollSelection scrollSelection;
	private GameObject selectedObject;
	private SpriteRenderer[] chapterPoints;
	private Sprite[] currentSprite;
	private GameObject[] fxLightrays;
    private GameObject chapterSelection;
    private ChapterSelectionItems[] chapter;
	
	/// <summary>
	/// Sprites are fetched again on every selection change, not only at Start.
	/// </summary>
	private void ReassignSprites()
	{
		unselectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_unsel");
		selectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_sel");
        unselectedLock = SpriteLoader.GetSprite("screens_general_2", "levelpack_point_locked_unsel");
        selectedLock = SpriteLoader.GetSprite("screens_general_2", "levelpack_point_locked_sel");
	}

	void Start()
	{
        // All arrays are sized by maxChapters, so children Point1..PointN and Chapter1..ChapterN
        // must exist for every chapter.
        currentSprite = new Sprite[GameController.instance.maxChapters];
        fxLightrays = new GameObject[GameController.instance.maxChapters];
        chapter = new ChapterSelectionItems[GameController.instance.maxChapters];

		ReassignSprites();

		scrollSelection = transform.parent.transform.FindChild("ChapterSelection").GetComponent<ScrollSelection>();

        chapterPoints = new SpriteRenderer[GameController.instance.maxChapters];

        chapterSelection = transform.parent.transform.FindChild("ChapterSelection").gameObject;

		for (int i = 0; i < chapter.Length; i++) {
            chapterPoints[i] = transform.FindChild("Point" + (i + 1)).GetComponent<SpriteRenderer>();
		
			fxLightrays[i] = chapterPoints[i].transform.FindChild("FX_Lightrays").gameObject;

			// Only replaced when the scroller's selection changes.
			currentSprite[i] = unselectedLock;
            chapter[i] = chapterSelection.transform.FindChild("Chapter" + (i + 1)).GetComponent<ChapterSelectionItems>();
		}
	}
	
	void Update()
	{
		if (this.selectedObject != this.scrollSelection.selectedItem)
		{
			ReassignSprites();
			
			this.selectedObject = this.scrollSelection.selectedItem;

            for (int i = 0; i < chapter.Length; i++)
            {
                if(chapter[i].isLocked)
                {
                    currentSprite[i] = unselectedLock;
                }
                else
                {
                    currentSprite[i] = unselectedPoint;
                }
            }

			//start unlock animation for unlocking chapter point
			if(GameController.instance.unlockingChapter != 0)
			{
				StartUnlockAnimation(GameController.instance.unlockingChapter);
			}
	
            // myChapter is 1-based, so chapter 3 maps to index 2.
            int selectedChapter = selectedObject.GetComponent<SwipeSelectionItemChapterSelection>().myChapter;

            if (chapter[selectedChapter -1].isLocked)
            {
                currentSprite[selectedChapter - 1] = selectedLock;
            }
            else 
            {
                currentSprite[selectedChapter - 1] = selectedPoint;
            }
			
			UpdatePointSprites();
		}
	}
	
	void UpdatePointSprites()
	{
		for (int i = 0; i < GameController.instance.maxChapters; i++) 
		{
			chapterPoints[i].sprite = currentSprite[i];
		}
	}
	
	void StartUnlockAnimation(int pointID)
	{
		// Swiping stays off until ChapterSelectionPointsUnlock.DisableAnimator enables it again.
		transform.parent.FindChild("ChapterSelection").GetComponent<ScrollSelection>().SetSwipeEnabled(false);
		chapterPoints[pointID-1].GetComponent<Animator>().enabled = true;
	}
}
