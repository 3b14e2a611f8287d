/*
 * Level button on the level selection screen. It shows the level number, the cups earned and a
 * locked cover, all read from GameController for the current chapter and this button's serialized
 * level. Because the chapter can change while the button stays in place, OnButtonUpdate polls each
 * frame and refreshes the number, lock state, cups and label colour when they drift. Releasing an
 * unlocked button stores chapter and level in GameController, logs an analytics event and loads
 * the scene named from them: chapter 2, level 5 loads Chapter_2_Level_5.
 */
using UnityEngine;

public class ButtonLevelSelection : ButtonBase {
	public bool isLocked {
		get;
		private set;
	}
	
	private Color selectedLevelNumberColor = Color.white;
	
	private int chapter;
	[SerializeField]
	private int level;
	
	private GameObject levelNumber;
	private CCText levelNumberText;
	private Color unselectedLevelNumberColor;
	
	private GameObject lockedButton;
	
	private GameObject cupHolder, cup_1, cup_2, cup_3;
	private SpriteRenderer rendererCup_1, rendererCup_2, rendererCup_3;
	
	private Sprite emptyCupSprite;
	private Sprite fullCupSprite;
	
	private bool isInitialized = false;
	
	[SerializeField]
	private AudioClip lockedSound;

	protected override void OnButtonAwake () {
		
		emptyCupSprite = SpriteLoader.GetSprite("screens_general", "cup_small_empty");
		fullCupSprite = SpriteLoader.GetSprite("screens_general", "cup_small");
		
		chapter = GameController.instance.currentChapter;
		
		
		cupHolder = transform.FindChild ("CupHolder").gameObject;
		cup_1 = cupHolder.transform.FindChild ("Cup_1").gameObject;
		cup_2 = cupHolder.transform.FindChild ("Cup_2").gameObject;
		cup_3 = cupHolder.transform.FindChild ("Cup_3").gameObject;
		
		rendererCup_1 = cup_1.GetComponent<SpriteRenderer> ();
		rendererCup_2 = cup_2.GetComponent<SpriteRenderer> ();
		rendererCup_3 = cup_3.GetComponent<SpriteRenderer> ();
		
		levelNumber = transform.FindChild ("LabelNumber").gameObject;
		levelNumberText = levelNumber.GetComponent<CCText> ();
		
		lockedButton = transform.FindChild ("Locked Button").gameObject;
		
		// The label's colour at awake is kept as the unselected colour that OnButtonDeselect
		// restores.
		unselectedLevelNumberColor = levelNumber.GetComponent<CCText>().Color;
		
		
		
		
	}
	
	protected override void OnButtonStart () {

		UpdateUnlockStatus ();
		UpdateCups();
		
	}
	
	protected override void OnButtonUpdate () {
		
		// Runs once, and only when both the button and its label are active, because
		// UpdateLevelNumber skips an inactive label.
		if (!isInitialized && gameObject.activeInHierarchy && levelNumberText.gameObject.activeInHierarchy) {
			UpdateUnlockStatus();
			UpdateLevelNumber();
			
			isInitialized = true;
			
		}
		
		// Catches a label that was inactive when the number was last written and now shows
		// something other than the level.
		if (levelNumberText != null && levelNumberText.gameObject.activeInHierarchy && levelNumberText.Text != level.ToString()) {
			UpdateUnlockStatus();
			UpdateLevelNumber();
		}
		
		if (this.Selected && levelNumberText != null && levelNumberText.gameObject.activeInHierarchy && levelNumberText.Color != selectedLevelNumberColor) {
			OnButtonSelect();
		}
		
		// On a chapter change, all displays are refreshed before the select or deselect colour is
		// reapplied.
		if(chapter != GameController.instance.currentChapter) {
			chapter = GameController.instance.currentChapter;
			
			UpdateLevelNumber();
			UpdateUnlockStatus();
			UpdateCups();
			
			if (Selected) {
				OnButtonSelect();				
			}
			
			if (!Selected) {
				OnButtonDeselect();				
			}
		}
		
		
		// Equal values mean the cached state disagrees with GameController: isLocked is true while
		// the level is unlocked, or false while it is locked.
		if(isLocked == GameController.instance.CheckLevelUnlockStatus(chapter, level)) {
			UpdateUnlockStatus();
		}
		
		
		
	}
	
	/// <summary>
	/// A tap on a locked button selects it, sets playSound to false and plays lockedSound instead.
	/// </summary>
	protected override void OnButtonUp () {
		
		if(!isLocked) {
			this.playSound = true;
			
			GameController.instance.currentChapter = chapter;
			GameController.instance.currentLevel = level;
			
			SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_STARTED");
			
			SoccerUtilities.LoadLevel("Chapter_"+chapter+"_Level_"+level);
		}else {
			this.Selected = true;
			this.playSound = false;

			Audio.PlaySound(lockedSound);
		}
	}
	
	protected override void OnButtonSelect () {
		
		if(!isLocked) {
			levelNumber.SetActive (true);
		}
		
		if(!isLocked && levelNumberText != null && levelNumberText.gameObject.activeInHierarchy) {
			levelNumberText.Color = selectedLevelNumberColor;
		}
		
	}
	
	protected override void OnButtonDeselect () {
		
		
		if(levelNumberText != null && levelNumberText.gameObject.activeInHierarchy) {
			levelNumberText.Color = unselectedLevelNumberColor;
		}
		
		
		
	}
	
	private void UpdateLevelNumber () {
		if(levelNumberText != null && levelNumberText.gameObject.activeInHierarchy) {
			levelNumberText.Text = level.ToString();
		}
		
	}
	
	/// <summary>
	/// Cups fill from the left according to the earned count; counts outside 0 to 3 leave the
	/// sprites as they were.
	/// </summary>
	private void UpdateCups () {
		
		switch(GameController.instance.GetCups (chapter, level)) {
		case 0:
			rendererCup_1.sprite = emptyCupSprite;
			rendererCup_2.sprite = emptyCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 1:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = emptyCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 2:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = fullCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 3:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = fullCupSprite;
			rendererCup_3.sprite = fullCupSprite;
			break;
			
		}
	}
	
	private void UpdateUnlockStatus () {
		if(GameController.instance.CheckLevelUnlockStatus (chapter, level)) {
			lockedButton.SetActive (false);
			isLocked = false;
			
			levelNumber.SetActive (true);
			cupHolder.SetActive (true);
			
			UpdateLevelNumber ();
		}else {
			isLocked = true;
			
			lockedButton.SetActive (true);
			cupHolder.SetActive (false);
			levelNumber.SetActive (false);
			
		}
	}
	
	protected override void Wobble() {
		if(!isLocked) {
			timer += SoccerUtilities.iDT;
			
			// Scale swings between maxScale and maxScale plus wobbleAmplitude, e.g. 1 and 0.1 give
			// 1.0 to 1.1; locked buttons are not scaled.
			transform.localScale = Vector3.one * (maxScale + Mathf.Abs (Mathf.Sin (timer * 4f * scaleSpeed) * wobbleAmplitude));
			
		}
	}
}
