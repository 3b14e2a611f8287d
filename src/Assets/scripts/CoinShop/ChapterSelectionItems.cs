/*
 * Drives one chapter tile in the chapter-selection scroller, showing either a lock with the cups
 * needed or the chapter's cup count out of 30. A short tap on the currently centred tile moves the
 * menu forward. Start reads the chapter number and child objects and sets the first lock state.
 * Update then polls GameController every frame: it unlocks the chapter once total cups reach the
 * threshold, resyncs the lock state, and rewrites the texts only when this chapter's cup count
 * changes. The tile named by unlockingChapter enables its animator instead of switching icons.
 */
using UnityEngine;

public class ChapterSelectionItems : MonoBehaviour
{
	public bool isClickable = true; // bool defines if player can click at the item
	[SerializeField]
	private AudioClip clickSound;
	[SerializeField]
	private AudioClip lockedSound;
	[SerializeField]
	private Sprite unlockedLevelpackBox;
	[SerializeField]
	private Sprite lockedLevelpackBox;
	[SerializeField]
	private int cupsToUnlockChapter;
	private SpriteRenderer levelpackIconSpriteRenderer;
	private GameObject lockIcon;
	private GameObject cupDisplay;
	private CCText cupText;
	private CCText lockedCupText;
	private CCText lockText;
	private ScrollSelection scrollSelection;
	private GameObject selectedObject;
	private bool isClicked;
	private float isClickedTimer;
	private Color normalIconColor;
	private Color lockedIconColor;
	private bool chapterIsLocked = false;
	/// <summary>
	/// Starts at -1 so the first Update differs from a real count such as 0 and fills the texts.
	/// </summary>
	private int lastCupsPerChapter = -1;
	private int cupsPerChapter; // cups of all three leagues from one selected chapter
	private int chapterID;
	[SerializeField]
	private AudioClip unlockSound;

	void Start()
	{
		// myChapter is 1-based, so chapterCups below is indexed with chapterID - 1.
		chapterID = this.GetComponent<SwipeSelectionItemChapterSelection>().myChapter;		

		lockIcon = this.transform.FindChild("Lock").gameObject;
		cupDisplay = this.transform.FindChild("CupDisplay").gameObject;
		cupText = cupDisplay.transform.FindChild("TextCupNumbers").GetComponent<CCText>();
		lockText = this.transform.FindChild("Lock").FindChild("TextCupNumbers").GetComponent<CCText>();

		this.scrollSelection = this.transform.parent.GetComponent<ScrollSelection>();
        this.chapterIsLocked = !GameController.instance.CheckChapterUnlockStatus(chapterID);
        UpdateUnlock();
	}
	
	void Update()
	{
		//set chapter unlocked
		if (chapterIsLocked == true && GameController.instance.allCups >= cupsToUnlockChapter)
		{
			// Cleared before calling UnlockLevel so this branch fires only once.
			chapterIsLocked = false;
			GameController.instance.UnlockLevel(chapterID, 1, true);
            UpdateUnlock();
		}

        // Picks up lock changes made elsewhere by comparing with GameController's status every
        // frame.
        if (chapterIsLocked != !GameController.instance.CheckChapterUnlockStatus(chapterID))
        {
            chapterIsLocked = !GameController.instance.CheckChapterUnlockStatus(chapterID);
            UpdateUnlock();
        }

        //calculate cup amount of chapter
        if (lastCupsPerChapter != GameController.instance.chapterCups[chapterID - 1])
        {
            lastCupsPerChapter = GameController.instance.chapterCups[chapterID - 1];
			// The cached count is updated even while the displays are inactive, so a hidden text
			// is not rewritten until the count changes again.
			if (cupDisplay.activeInHierarchy)
			{
				// Example: 12 cups in the chapter gives "12 / 30".
				cupText.Text = string.Empty + lastCupsPerChapter + " / 30";
			}
			if (lockText.gameObject.activeInHierarchy)
			{
				lockText.Text = cupsToUnlockChapter.ToString();
			}
        }

        //set chapter selected
		if (this.selectedObject != this.scrollSelection.selectedItem)
		{
			this.selectedObject = this.scrollSelection.selectedItem;
		}
		
		if (isClicked) 
		{
			// The timer grows by whole frame times, so its resolution is one frame.
			isClickedTimer += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Only a press on the tile that the scroller currently has selected arms a click and resets
	/// the timer.
	/// </summary>
	void OnMouseDown() 
	{
		//memo: use mouse up as bitton
		if (this.selectedObject == this.gameObject)
		{
			this.isClicked = true;
			this.isClickedTimer = 0;
		}
	}
	
	void OnMouseUpAsButton() 
	{
		// A tap counts only when the press began on this selected tile and at most 0.1 s passed,
		// e.g. a release after 0.15 s does nothing; the menu must also be in chapter selection.
		if ( isClickable && this.selectedObject == this.gameObject && isClicked && isClickedTimer <= 0.1f && MenuController.instance.GetCurrentMenu() == MenuController.MenuState.CHAPTERSELECTION)
		{
			MenuController.MenuForwardButtonPressed = true;
			Audio.PlaySound(clickSound, 1.0f, true);
		}
		
		// Reset even when the tap was rejected, so the next release needs a fresh press.
		isClicked = false;
	}

    public bool isLocked 
    {
        get 
        {
            return chapterIsLocked;
        }
    }
    
    private void UpdateUnlock()
    {
        // The chapter currently being unlocked plays its animation; every other tile just toggles
        // between the lock icon and the cup display.
        if (chapterID == GameController.instance.unlockingChapter)
        {
            StartUnlockAnimation();
        }
        else if (chapterIsLocked)
        {
            lockIcon.SetActive(true);
            cupDisplay.SetActive(false);
        }
        else
        {
            lockIcon.SetActive(false);
            cupDisplay.SetActive(true);
        }
    }

    private void StartUnlockAnimation()
    {
        GetComponent<Animator>().enabled = true;
        // Only the animator is enabled and the flag cleared; the lock icon and cup display are
        // left as they are.
        chapterIsLocked = false;
    }

    public void DisableAnimator()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void PlayLockedSound()
    {
		Audio.PlaySound(lockedSound, 1.0f, true);
    }

    public void PlayUnlockSound()
    {
		Audio.PlaySound(unlockSound, 1.0f, true);
    }
}
