/*
 * Base behaviour for menu screens that builds the popups from prefabs, keeps them in a stack and
 * drives gamepad and keyboard button selection. Start instantiates one hidden popup per assigned
 * prefab in arrays indexed by MenuPopup. Each Update first refreshes the input mode and moves the
 * selection, then runs either the top popup's update or the subclass's room update. ShowPopup
 * pushes onto popupHierarchy, and CloseLastPopup plays a reverse scale animation whose finished
 * callback hides the popup, then pops and re-shows the one beneath. The static members read
 * currentMenuController, so they rely on it being set.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MenuControllerParent : MonoBehaviour
{
	[SerializeField]
	private GameObject menuConsistentGUIHolderPrefab;
	[SerializeField]
	private GameObject popupCoinShopPanelPrefab;
	[SerializeField]
	private GameObject popupHighscorePanelPrefab;
	[SerializeField]
	private GameObject popupOptionsTouchPrefab;
	/// <summary>
	/// Vibration-free variant, picked by PopupSetup when the platform reports no vibration; it is
	/// only used when the vibrating prefab field is also assigned.
	/// </summary>
	[SerializeField]
	private GameObject popupOptionsTouchPrefabNoVib;
	[SerializeField]
	private GameObject popupOptionsGamepadPrefab;
	[SerializeField]
	private GameObject popupOptionsGamepadPrefabNoVib;
	[SerializeField]
	private GameObject popupGamepadSensitivityPrefab;
	[SerializeField]
	private GameObject popupGamepadInfoPrefab;
	[SerializeField]
	private GameObject popupKeyboardInfoPrefab;
	[SerializeField]
	private GameObject popupAnalyticsPrefab;
	[SerializeField]
	private GameObject popupNotEnoughMoneyPrefab;
	[SerializeField]
	private GameObject popupTutorialPrefab;
	[SerializeField]
	private GameObject popupSocialPrefab;

	/// <summary>
	/// Backing value for the static inTransition property.
	/// </summary>
	protected bool g_inTransition;
	protected GameObject coinDisplay;
	protected GameObject cupDisplay;
	/// <summary>
	/// Indexed by (int)MenuPopup; a slot stays null when its prefab is not assigned.
	/// </summary>
	protected GameObject[] popupInstance;
	/// <summary>
	/// Parallel to popupInstance, caching each instance's PopupBase2 component.
	/// </summary>
	protected PopupBase2[] popupScript;
	/// <summary>
	/// Button currently highlighted for gamepad or keyboard control; selectedObjectButtonInterface
	/// holds its ISelectableButton.
	/// </summary>
	public GameObject selectedObject;
	public GameObject nextSelect;
	protected ISelectableButton selectedObjectButtonInterface;
	/// <summary>
	/// Saved selection per popup depth, with four slots; ShowPopup writes the slot equal to the
	/// depth before pushing, and GamepadButtonSelectionPopup reads and clears it.
	/// </summary>
	public GameObject[] lastSelectedObject;
	/// <summary>
	/// Last seen value of InputController.useGamepad; CheckForGamepadState reacts only when the two
	/// differ.
	/// </summary>
	protected bool gamePadConnected;
	/// <summary>
	/// Latched true on the first arrow or Return press and not reset anywhere in this class.
	/// </summary>
	protected bool usingKeyboard;
	[HideInInspector]
	public Animator MenuAnimator;
	/// <summary>
	/// Looked up on first use in PopupStateUpdate and then cached.
	/// </summary>
	private ButtonBase buttonSocialHighscore;
	private ButtonBase buttonSocialAchievements;
	[SerializeField]
	protected AudioClip buttonSoundPositive;
	[SerializeField]
	protected AudioClip buttonSoundNegative;
	private bool isVibrationSupportedOnThisDevice;

	/// <summary>
	/// Subclass hooks: the per-frame update when no popup is open, enabling or disabling the
	/// screen's own buttons behind popups, and choosing the default menu selection.
	/// </summary>
	protected abstract void MenuRoomStateUpdate ();
	public abstract void EnableBackgroundButtons ();
	public abstract void DisableBackgroundButtons ();
	protected abstract void GamepadButtonSelectionMenu ();

	/// <summary>
	/// Popup stack; the last element is the visible popup.
	/// </summary>
	protected List<MenuPopup> popupHierarchy = new List<MenuPopup> ();
	/// <summary>
	/// Matches the eleven MenuPopup values 0 to 10 that index the popup arrays.
	/// </summary>
	private int popupCount = 11;

	public static MenuControllerParent currentMenuController = null;

	public static bool inTransition {
		get {
			// Reading with no controller set yields false instead of failing.
			if (currentMenuController != null) {
				return currentMenuController.g_inTransition;
			}
			return false;
		}
		set {
			currentMenuController.g_inTransition = value;
		}
	}

	/// <summary>
	/// Only values 0 to 10 index the array; unassigned popups return null.
	/// </summary>
	public GameObject GetPopupInstance (MenuPopup popupToReturn)
	{
		return popupInstance [(int)popupToReturn];
	}

	public PurchasePlusButton coinShopButton {
		get;
		protected set;
	}

	/// <summary>
	/// Creates every popup once and leaves it inactive, so later code can toggle it with SetActive.
	/// </summary>
	private void PopupSetup ()
	{
		isVibrationSupportedOnThisDevice = galrerel.Platform.Instance.HasVibration ();
		popupInstance = new GameObject[popupCount];
		popupScript = new PopupBase2[popupCount];
		// The coin shop is placed at the origin and, unlike the other popups, is not parented to
		// this object.
		if (popupCoinShopPanelPrefab != null) {
			popupInstance [(int)MenuPopup.COINSHOP] = Instantiate (popupCoinShopPanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		}
		if (popupHighscorePanelPrefab != null) {
			popupInstance [(int)MenuPopup.HIGHSCORE] = Instantiate (popupHighscorePanelPrefab) as GameObject;
			popupInstance [(int)MenuPopup.HIGHSCORE].transform.parent = transform;
		}
		if (popupOptionsGamepadPrefab != null) {
			if (isVibrationSupportedOnThisDevice) {
				popupInstance [(int)MenuPopup.OPTIONSGAMEPAD] = Instantiate (popupOptionsGamepadPrefab) as GameObject;
			} else {
				popupInstance [(int)MenuPopup.OPTIONSGAMEPAD] = Instantiate (popupOptionsGamepadPrefabNoVib) as GameObject;
			}
			popupInstance [(int)MenuPopup.OPTIONSGAMEPAD].transform.parent = transform;
		}
		if (popupOptionsTouchPrefab != null) {
			if (isVibrationSupportedOnThisDevice) {
				popupInstance [(int)MenuPopup.OPTIONSTOUCH] = Instantiate (popupOptionsTouchPrefab) as GameObject;
			} else {
				popupInstance [(int)MenuPopup.OPTIONSTOUCH] = Instantiate (popupOptionsTouchPrefabNoVib) as GameObject;
			}
			popupInstance [(int)MenuPopup.OPTIONSTOUCH].transform.parent = transform;
		}
		if (popupGamepadSensitivityPrefab != null) {
			popupInstance [(int)MenuPopup.GamepadSensitivity] = Instantiate (popupGamepadSensitivityPrefab) as GameObject;
			popupInstance [(int)MenuPopup.GamepadSensitivity].transform.parent = transform;
			DebugTORDALOR.Log ("Created Gamepad sensitivity, instance is: " + popupInstance [(int)MenuPopup.GamepadSensitivity]);
		}
		if (popupKeyboardInfoPrefab != null) {
			popupInstance [(int)MenuPopup.KEYBOARDINFO] = Instantiate (popupKeyboardInfoPrefab) as GameObject;
			popupInstance [(int)MenuPopup.KEYBOARDINFO].transform.parent = transform;
		}
		if (popupGamepadInfoPrefab != null) {
			popupInstance [(int)MenuPopup.GAMEPADINFO] = Instantiate (popupGamepadInfoPrefab) as GameObject;
			popupInstance [(int)MenuPopup.GAMEPADINFO].transform.parent = transform;
		}
		if (popupAnalyticsPrefab != null) {
			popupInstance [(int)MenuPopup.ANALYTICS] = Instantiate (popupAnalyticsPrefab) as GameObject;
			popupInstance [(int)MenuPopup.ANALYTICS].transform.parent = transform;
		}
		if (popupNotEnoughMoneyPrefab != null) {
			popupInstance [(int)MenuPopup.NOTENOUGHMONEY] = Instantiate (popupNotEnoughMoneyPrefab) as GameObject;
			popupInstance [(int)MenuPopup.NOTENOUGHMONEY].transform.parent = transform;
		}
		if (popupTutorialPrefab != null) {
			popupInstance [(int)MenuPopup.TUTORIAL] = Instantiate (popupTutorialPrefab) as GameObject;
			popupInstance [(int)MenuPopup.TUTORIAL].transform.parent = transform;
		}
		if (popupSocialPrefab != null) {
			popupInstance [(int)MenuPopup.SOCIAL] = Instantiate (popupSocialPrefab) as GameObject;
			popupInstance [(int)MenuPopup.SOCIAL].transform.parent = transform;
		}
		// Caches each PopupBase2 and deactivates the instance so every popup starts hidden until
		// EnablePopup.
		for (int i = 0; i < popupInstance.Length; i++) {
			if (popupInstance [i] != null) {
				popupScript [i] = popupInstance [i].GetComponent<PopupBase2> ();
				popupInstance [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// PopupSetup runs first so the popup arrays exist before the first Update.
	/// </summary>
	protected virtual void Start ()
	{
		PopupSetup ();
		GameObject guiHolder = Instantiate (menuConsistentGUIHolderPrefab) as GameObject;
		guiHolder.transform.parent = transform;
		// In the menu both displays come from the shared GUI holder; in game the coin display is
		// found under the parent's HUD, which must contain that path.
		if (GameController.currentGameState == GameState.MENU) {
			coinDisplay = guiHolder.transform.FindChild ("CoinDisplay").gameObject;
			cupDisplay = guiHolder.transform.FindChild ("CupDisplay").gameObject;
		} else {
			coinDisplay = transform.parent.FindChild ("HudElements/CoinDisplayHolder/CoinDisplay").gameObject;
			coinShopButton = coinDisplay.transform.FindChild ("CoinDisplayLeftPartHolder/CoinDisplayLeftPart/CoinPlus").GetComponent<PurchasePlusButton> ();
			cupDisplay = guiHolder.transform.FindChild ("CupDisplay").gameObject;
		}
		// Covers the menu branch, which does not look up the purchase button itself.
		if (coinShopButton == null) {
			coinShopButton = coinDisplay.transform.FindChild ("CoinDisplayLeftPartHolder/CoinDisplayLeftPart/CoinPlus").GetComponent<PurchasePlusButton> ();
		}
		// Allocated here rather than at declaration; ShowPopup writes into it.
		lastSelectedObject = new GameObject[4];
	}

	/// <summary>
	/// Input mode is checked before navigation so CheckKeyNavigation sees this frame's mode.
	/// </summary>
	protected virtual void Update ()
	{
		CheckForGamepadState ();
		CheckForKeyboardState ();
		KeyNavigation ();
		if (currentPopupOpened != MenuPopup.NONE) {
			PopupStateUpdate ();
		} else {
			MenuRoomStateUpdate ();
		}
	}

	/// <summary>
	/// The Disable methods are registered by StartPopupEndAnimation as scale-animation finished
	/// callbacks.
	/// </summary>
	public void DisableHighscorePanel ()
	{
		popupInstance [(int)MenuPopup.HIGHSCORE].SetActive (false);
	}

	/// <summary>
	/// Re-enables the buying button disabled by ShowPopup, and in game restores the HUD and time
	/// through BuyingPopupEndAction.
	/// </summary>
	public void DisableCoinShopPanel ()
	{
		currentMenuController.coinShopButton.SetButtonBuyingActive (true);
		popupInstance [(int)MenuPopup.COINSHOP].SetActive (false);
		if (GameController.currentGameState == GameState.INGAME) {
			if (IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE) {
				coinShopButton.SetButtonBuyingActive (true);
			}
			BuyingPopupEndAction ();
		}
	}

	/// <summary>
	/// Hides both options variants, since either may be the one closing.
	/// </summary>
	public void DisableOptionsPanel ()
	{
		popupInstance [(int)MenuPopup.OPTIONSGAMEPAD].SetActive (false);
		popupInstance [(int)MenuPopup.OPTIONSTOUCH].SetActive (false);
	}

	public void DisableKeyboardInfoPopup ()
	{
		popupInstance [(int)MenuPopup.KEYBOARDINFO].SetActive (false);
	}

	public void DisableGamepadInfoPopup ()
	{
		popupInstance [(int)MenuPopup.GAMEPADINFO].SetActive (false);
	}

	public void DisableGamepadSensitivityPopup ()
	{
		popupInstance [(int)MenuPopup.GamepadSensitivity].SetActive (false);
	}

	public void DisableAnalyticsPopup ()
	{
		popupInstance [(int)MenuPopup.ANALYTICS].SetActive (false);
	}

	public void DisableSocialPopup ()
	{
		popupInstance [(int)MenuPopup.SOCIAL].SetActive (false);
	}

	/// <summary>
	/// Undoes the TUTORIAL steps of ShowPopup: unblocks the ad-remove button and, in game outside
	/// the pause menu, shows the HUD, restores the level state, resets the analog pad and resumes
	/// time.
	/// </summary>
	public void DisableTutorialPopup ()
	{
		GameController.instance.AdRemoveButtonBlocked = false;
		if (GameController.currentGameState == GameState.INGAME && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.PAUSE) {
			SoccerUtilities.SetIngameHUDVisibility (true);
			if (LevelController.instance != null) {
				LevelController.SetLastState ();
				LevelController.instance.HUDAnalogPadInst.ResetPad ();
			}
			SoccerUtilities.ResumeTime ();
		}
		popupInstance [(int)MenuPopup.TUTORIAL].SetActive (false);
	}

	public void DisableNotEnoughMoney ()
	{
		popupInstance [(int)MenuPopup.NOTENOUGHMONEY].SetActive (false);
		if (GameController.currentGameState == GameState.INGAME) {
			BuyingPopupEndAction ();
		}
	}

	/// <summary>
	/// Plays the popup's scale animation backwards and queues the matching Disable method to run
	/// when it finishes. PopupStartAction removes the first queued entry if the popup is shown
	/// again.
	/// </summary>
	private void StartPopupEndAnimation (MenuPopup popup)
	{
		popupScript [(int)popup].scaleAnimation.PlayReverse ();
		EventDelegate.Callback callback = null;
		switch (popup) {
		case MenuPopup.ANALYTICS:
			callback = new EventDelegate.Callback (DisableAnalyticsPopup);
			break;
		case MenuPopup.COINSHOP:
			callback = new EventDelegate.Callback (DisableCoinShopPanel);
			break;
		case MenuPopup.GAMEPADINFO:
			callback = new EventDelegate.Callback (DisableGamepadInfoPopup);
			break;
		case MenuPopup.HIGHSCORE:
			callback = new EventDelegate.Callback (DisableHighscorePanel);
			break;
		case MenuPopup.KEYBOARDINFO:
			callback = new EventDelegate.Callback (DisableKeyboardInfoPopup);
			break;
		case MenuPopup.NOTENOUGHMONEY:
			callback = new EventDelegate.Callback (DisableNotEnoughMoney);
			break;
		case MenuPopup.OPTIONSGAMEPAD:
		// Both options variants share one callback that hides both.
		case MenuPopup.OPTIONSTOUCH:
			callback = new EventDelegate.Callback (DisableOptionsPanel);
			break;
		case MenuPopup.TUTORIAL:
			callback = new EventDelegate.Callback (DisableTutorialPopup);
			break;
		case MenuPopup.SOCIAL:
			callback = new EventDelegate.Callback (DisableSocialPopup);
			break;
		case MenuPopup.GamepadSensitivity:
			callback = new EventDelegate.Callback (DisableGamepadSensitivityPopup);
			break;
		default:
			Debug.LogError ("Error");
			break;
		}
		popupScript [(int)popup].scaleAnimation.AddOnFinished (callback);
	}

	/// <summary>
	/// Restores HUD visibility from the IngameMenuController flags, and when time was stopped and
	/// the level is paused, releases time and camera scrolling that the COINSHOP branch of
	/// ShowPopup took away.
	/// </summary>
	private void BuyingPopupEndAction ()
	{
		HUDPanel.SetVisible (IngameMenuController.hudVisible_general, false);
		HUDPanel.SetVisibleCoinShop (IngameMenuController.hudVisible_purchasePlusButton);
		if (IngameMenuController.shouldStopTime && LevelController.CurrentState == LevelState.PAUSE) {
			GameController.ReleaseTimeAndEnableElements ();
			NormalCamera.instance.ResetScrolling ();
			NormalCamera.instance.EnableScrolling ();
		}
	}

	/// <summary>
	/// PopupStartAction runs before SetActive, so its animation restart only happens when the popup
	/// was still active, for example during its closing animation.
	/// </summary>
	private void EnablePopup (MenuPopup popupToEnable)
	{
		PopupStartAction (popupScript [(int)popupToEnable]);
		popupInstance [(int)popupToEnable].SetActive (true);
	}

	/// <summary>
	/// Acts only on a change: on connect it selects a default button unless the keyboard already
	/// drives selection; on disconnect it drops the selection under the same condition.
	/// </summary>
	private void CheckForGamepadState ()
	{
		if (!gamePadConnected && InputController.useGamepad) {
			gamePadConnected = true;
			if (!usingKeyboard) {
				GamepadButtonSelection ();
			}
		} else if (gamePadConnected && !InputController.useGamepad) {
			if (!usingKeyboard && selectedObject != null) {
				UnselectCurrentObject ();
			}
			gamePadConnected = false;
		}
	}

	/// <summary>
	/// The first arrow or Return press switches to keyboard control and selects a default button if
	/// no gamepad is doing so.
	/// </summary>
	private void CheckForKeyboardState ()
	{
		if (!usingKeyboard) {
			if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.Return)) {
				usingKeyboard = true;
				GameController.instance.usingKeyboardToControlMenu = true;
				if (!gamePadConnected) {
					GamepadButtonSelection ();
				}
			}
		}
	}

	private void KeyNavigation ()
	{
		if (gamePadConnected || usingKeyboard) {
			CheckKeyNavigation ();
		}
	}

	/// <summary>
	/// Each released direction overwrites nextSelect in the order down, up, right, left, so
	/// releasing down and left in one frame moves left. A null neighbour leaves the selection where
	/// it is.
	/// </summary>
	protected void CheckKeyNavigation ()
	{
		if (selectedObject != null) {
			if (InputController.ControlDownWasReleased) {
				nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelDown;
			}
			if (InputController.ControlUpWasReleased) {
				nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelUp;
			}
			if (InputController.ControlRightWasReleased) {
				nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelRight;
			}
			if (InputController.ControlLeftWasReleased) {
				nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelLeft;
			}
			if (nextSelect != null) {
				// Locked level buttons cannot be selected; the early return also skips Enter
				// handling for this frame.
				if (CheckGameObjectForISelectableButtonInterface (nextSelect) is ButtonLevelSelection && nextSelect.GetComponent<ButtonLevelSelection> ().isLocked) {
					nextSelect = null;
					return;
				}
				// Deselects the old button before switching so only one button shows as selected.
				selectedObjectButtonInterface.selectabelButton_Selected = false;
				selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardDeselect ();
				selectedObject = nextSelect;
				nextSelect = null;
				selectedObjectButtonInterface = CheckGameObjectForISelectableButtonInterface (selectedObject);
				selectedObjectButtonInterface.selectabelButton_Selected = true;
				selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardSelect ();
			}
			// Enter down and up are forwarded separately so a button can react to press and
			// release.
			if (selectedObject != null && InputController.ControlEnterDown) {
				selectedObjectButtonInterface.SelectabelButton_OnEnterDown ();
			}
			if (selectedObject != null && InputController.ControlEnterUp) {
				selectedObjectButtonInterface.SelectabelButton_OnEnterUp ();
			}
		}
	}

	/// <summary>
	/// Returns the first MonoBehaviour on the object that implements ISelectableButton, or logs an
	/// error and returns null.
	/// </summary>
	protected ISelectableButton CheckGameObjectForISelectableButtonInterface (GameObject goToCheck)
	{
		MonoBehaviour[] components = goToCheck.gameObject.GetComponents<MonoBehaviour> ();
		foreach (MonoBehaviour component in components) {
			if (component is ISelectableButton) {
				return (ISelectableButton)component;
			}
		}
		Debug.LogError ("The gameobject that is choosen by gamepad/keyboard doesn't implement ISelectableButtonInterface.");
		return null;
	}

	/// <summary>
	/// Does not deselect the previous object; GamepadButtonSelection clears it before routing here.
	/// </summary>
	public void SelectGameObject (GameObject objectToSelect)
	{
		selectedObjectButtonInterface = CheckGameObjectForISelectableButtonInterface (objectToSelect);
		selectedObject = objectToSelect;
		selectedObjectButtonInterface.selectabelButton_Selected = true;
		selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardSelect ();
	}

	/// <summary>
	/// Can be called with nothing selected; the object reference is cleared in any case.
	/// </summary>
	public void UnselectCurrentObject ()
	{
		if (selectedObjectButtonInterface != null) {
			selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardDeselect ();
			selectedObjectButtonInterface.selectabelButton_Selected = false;
			selectedObjectButtonInterface = null;
		}
		selectedObject = null;
	}

	/// <summary>
	/// Top of the popup stack, or NONE when the stack is empty.
	/// </summary>
	public static MenuPopup currentPopupOpened {
		get {
			if (currentMenuController.popupHierarchy.Count > 0) {
				return currentMenuController.popupHierarchy [currentMenuController.popupHierarchy.Count - 1];
			}
			return MenuPopup.NONE;
		}
	}

	/// <summary>
	/// Analytics and tutorial ignore the generic back handling; the tutorial closes through its own
	/// canBeClosed check in PopupStateUpdate.
	/// </summary>
	private bool CanClosePopupWithBackButton (MenuPopup popupToCheck)
	{
		switch (popupToCheck) {
		case MenuPopup.ANALYTICS:
		case MenuPopup.TUTORIAL:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Opens a popup above any current one. The options type is switched to match the input mode.
	/// The first popup turns the overlay on and disables background buttons; otherwise asking again
	/// for the popup already on top returns, and any other top popup is animated out but kept on
	/// the stack. With addToHierarchy false the popup is only re-shown, as CloseLastPopup does for
	/// the one beneath.
	/// </summary>
	public void ShowPopup (MenuPopup popupType, bool addToHierarchy = true)
	{
		if (popupType == MenuPopup.OPTIONSTOUCH && gamePadConnected) {
			popupType = MenuPopup.OPTIONSGAMEPAD;
		} else if (popupType == MenuPopup.OPTIONSGAMEPAD && !gamePadConnected) {
			popupType = MenuPopup.OPTIONSTOUCH;
		}
		if (popupHierarchy.Count == 0) {
			OverlayController.SetOverlayEnabled (true);
			DisableBackgroundButtons ();
		} else {
			if (currentPopupOpened == popupType && addToHierarchy) {
				return;
			}
			// A NOTENOUGHMONEY popup on top is popped here instead of kept, because CloseLastPopup
			// forces its removal.
			CloseLastPopup (false);
		}
		if (addToHierarchy) {
			// Example: with one popup open, the current selection goes into slot 1 and the count
			// becomes 2; closing the new popup drops the count to 1, and
			// GamepadButtonSelectionPopup restores slot 1.
			lastSelectedObject [popupHierarchy.Count] = selectedObject;
			popupHierarchy.Add (popupType);
		}
		switch (popupType) {
		case MenuPopup.HIGHSCORE:
			EnablePopup (MenuPopup.HIGHSCORE);
			if (GameController.currentGameState == GameState.INGAME) {
				// Scroll index from the chapter: chapter 2 gives (2 - 1) * 13 - 1 = 12, chapter 1
				// gives -1.
				IngameMenuController.instance.highscorePanelScrollSelection.ScrollToItem ((GameController.instance.currentChapter - 1) * 13 - 1, true);
			}
			break;
		case MenuPopup.OPTIONSGAMEPAD:
		case MenuPopup.OPTIONSTOUCH:
			if (gamePadConnected) {
				EnablePopup (MenuPopup.OPTIONSGAMEPAD);
			} else {
				EnablePopup (MenuPopup.OPTIONSTOUCH);
			}
			break;
		case MenuPopup.GAMEPADINFO:
			EnablePopup (MenuPopup.GAMEPADINFO);
			if (GameController.currentGameState == GameState.INGAME && IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE) {
				LevelController.SetState (LevelState.PAUSE);
			}
			break;
		case MenuPopup.COINSHOP:
			// When an in-game menu is open, camera scrolling, the HUD and possibly time are
			// stopped; BuyingPopupEndAction reverses this on close.
			if (GameController.currentGameState == GameState.INGAME) {
				HUDPanel.SetVisibleCoinShop (true);
				if (IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.NONE) {
					NormalCamera.instance.ResetScrolling ();
					NormalCamera.instance.DisableScrolling ();
					if (IngameMenuController.shouldStopTime) {
						GameController.StopTimeAndDisableElements ();
					}
					HUDPanel.SetVisible (false, false);
					IngameMenuController.instance.coinShopButton.SetButtonBuyingActive (false);
				}
			}
			currentMenuController.coinShopButton.SetButtonBuyingActive (false);
			EnablePopup (MenuPopup.COINSHOP);
			break;
		case MenuPopup.TUTORIAL:
			GameController.instance.AdRemoveButtonBlocked = true;
			// Pauses the level, hides the HUD and stops time unless the pause menu already did;
			// DisableTutorialPopup undoes this.
			if (GameController.currentGameState == GameState.INGAME && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.PAUSE) {
				SoccerUtilities.SetIngameHUDVisibility (false);
				LevelController.SetState (LevelState.PAUSE);
				SoccerUtilities.StopTime ();
			}
			EnablePopup (MenuPopup.TUTORIAL);
			break;
		default:
			EnablePopup (popupType);
			break;
		}
		// Runs after enabling so the default selection targets the popup just shown.
		GamepadButtonSelection ();
	}

	/// <summary>
	/// Back closes the top popup with a sound unless it is excluded; the remaining cases are
	/// per-popup input.
	/// </summary>
	protected void PopupStateUpdate ()
	{
		if (InputController.ControlBack && CanClosePopupWithBackButton (currentPopupOpened)) {
			Audio.PlaySound (buttonSoundPositive, 1f, true, 0, false);
			CloseLastPopup (true);
			return;
		}
		switch (currentPopupOpened) {
		case MenuPopup.HIGHSCORE:
			// The highscore key presses the social button of whichever panel is visible by
			// simulating Enter down and up.
			if (InputController.MenuHighscoreButton) {
				if (popupInstance [(int)MenuPopup.HIGHSCORE].transform.FindChild ("HighscorePanel").gameObject.activeInHierarchy) {
					if (buttonSocialHighscore == null) {
						buttonSocialHighscore = popupInstance [(int)MenuPopup.HIGHSCORE].transform.FindChild ("HighscorePanel/ButtonHighscore/ButtonHighscoreHSPopup").GetComponent<ButtonBase> ();
					}
					buttonSocialHighscore.OnEnterDown ();
					buttonSocialHighscore.OnEnterUp ();
				} else if (popupInstance [(int)MenuPopup.HIGHSCORE].transform.FindChild ("AchievementPanel").gameObject.activeInHierarchy) {
					if (buttonSocialAchievements == null) {
						buttonSocialAchievements = popupInstance [(int)MenuPopup.HIGHSCORE].transform.FindChild ("AchievementPanel/ButtonAchievementHolder/ButtonAchievementHSPopup").GetComponent<ButtonBase> ();
					}
					buttonSocialAchievements.OnEnterDown ();
					buttonSocialAchievements.OnEnterUp ();
				}
			}
			break;
		case MenuPopup.OPTIONSGAMEPAD:
		case MenuPopup.OPTIONSTOUCH:
			// Closes the options popup when the input mode changed while it was open and the shown
			// variant no longer matches.
			if (gamePadConnected && popupInstance [(int)MenuPopup.OPTIONSTOUCH].activeInHierarchy) {
				CloseLastPopup (true);
			} else if (!gamePadConnected && popupInstance [(int)MenuPopup.OPTIONSGAMEPAD].activeInHierarchy) {
				CloseLastPopup (true);
			}
			break;
		case MenuPopup.TUTORIAL:
			if (InputController.ControlBack || InputController.ControlEnterDown) {
				// The tutorial closes only once its TutorialPopup reports canBeClosed.
				if (popupInstance [(int)MenuPopup.TUTORIAL].GetComponent<TutorialPopup> ().canBeClosed) {
					CloseLastPopup (true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Animates the top popup out; with removeFromHierarchy false it stays on the stack, as when
	/// ShowPopup covers it.
	/// </summary>
	public void CloseLastPopup (bool removeFromHierarchy = true)
	{
		switch (currentPopupOpened) {
		case MenuPopup.OPTIONSGAMEPAD:
		case MenuPopup.OPTIONSTOUCH:
			// Animates out only if one of the options variants is active.
			if (popupScript [(int)MenuPopup.OPTIONSGAMEPAD].gameObject.activeInHierarchy) {
				StartPopupEndAnimation (currentPopupOpened);
			} else if (popupScript [(int)MenuPopup.OPTIONSTOUCH].gameObject.activeInHierarchy) {
				StartPopupEndAnimation (currentPopupOpened);
			}
			break;
		case MenuPopup.GAMEPADINFO:
			StartPopupEndAnimation (currentPopupOpened);
			// Restores the level state that ShowPopup paused for GAMEPADINFO.
			if (GameController.currentGameState == GameState.INGAME && IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE) {
				LevelController.SetLastState ();
			}
			break;
		case MenuPopup.NOTENOUGHMONEY:
			StartPopupEndAnimation (currentPopupOpened);
			// NOTENOUGHMONEY is always popped, even when the caller asked to keep it.
			removeFromHierarchy = true;
			break;
		default:
			StartPopupEndAnimation (currentPopupOpened);
			break;
		}
		if (removeFromHierarchy) {
			popupHierarchy.RemoveAt (popupHierarchy.Count - 1);
		}
		// An empty stack gives control back to the screen: overlay off, background buttons on,
		// menu selection chosen.
		if (popupHierarchy.Count == 0) {
			OverlayController.SetOverlayEnabled (false);
			EnableBackgroundButtons ();
			GamepadButtonSelection ();
		} else if (removeFromHierarchy) {
			// Re-shows the new top without pushing it again.
			ShowPopup (currentPopupOpened, false);
		}
	}

	private void PopupStartAction (PopupBase2 popupBase)
	{
		DisableBackgroundButtons ();
		// Removes the first queued finished callback so a pending Disable does not hide the popup
		// once its opening animation finishes.
		if (popupBase.scaleAnimation != null && popupBase.scaleAnimation.onFinished.Count > 0) {
			popupBase.scaleAnimation.onFinished.RemoveAt (0);
		}
		if (popupBase.gameObject.activeSelf) {
			popupBase.RestartAnimation ();
		}
	}

	/// <summary>
	/// Does nothing until a gamepad or keyboard is in use; otherwise clears the current selection
	/// and picks the default for the top popup or the menu.
	/// </summary>
	protected void GamepadButtonSelection ()
	{
		if (gamePadConnected || usingKeyboard) {
			if (selectedObject != null) {
				UnselectCurrentObject ();
			}
			if (popupHierarchy.Count > 0) {
				GamepadButtonSelectionPopup ();
			} else {
				GamepadButtonSelectionMenu ();
			}
		}
	}

	protected void GamepadButtonSelectionPopup ()
	{
		// A saved selection for this depth wins over the per-popup default, and is cleared once
		// used.
		if (lastSelectedObject [popupHierarchy.Count] == null) {
			// Popups not listed here, such as the coin shop, highscore or tutorial, get no default
			// selection from this method.
			switch (currentPopupOpened) {
			case MenuPopup.OPTIONSGAMEPAD:
			case MenuPopup.OPTIONSTOUCH:
				// The gamepad variant starts on the music toggle, the touch variant under keyboard
				// control on the sound toggle.
				if (gamePadConnected) {
					selectedObject = popupInstance [(int)MenuPopup.OPTIONSGAMEPAD].transform.FindChild ("Popup/ButtonToggleMusic").gameObject;
					SelectGameObject (selectedObject);
				} else if (usingKeyboard) {
					selectedObject = popupInstance [(int)MenuPopup.OPTIONSTOUCH].transform.FindChild ("Popup/ButtonToggleSound").gameObject;
					SelectGameObject (selectedObject);
				}
				break;
			case MenuPopup.ANALYTICS:
				selectedObject = popupInstance [(int)MenuPopup.ANALYTICS].transform.FindChild ("ButtonYes").gameObject;
				SelectGameObject (selectedObject);
				break;
			case MenuPopup.NOTENOUGHMONEY:
				// The starting button depends on GetLikedUsStatus: left when false, right when
				// true.
				if (!GameController.instance.GetLikedUsStatus) {
					selectedObject = popupInstance [(int)MenuPopup.NOTENOUGHMONEY].transform.FindChild ("ButtonHolder/ButtonLeft").gameObject;
				} else {
					selectedObject = popupInstance [(int)MenuPopup.NOTENOUGHMONEY].transform.FindChild ("ButtonHolder/ButtonRight").gameObject;
				}
				SelectGameObject (selectedObject);
				break;
			case MenuPopup.SOCIAL:
				selectedObject = popupInstance [(int)MenuPopup.SOCIAL].transform.FindChild ("Popup/Button_0").gameObject;
				SelectGameObject (selectedObject);
				break;
			case MenuPopup.GamepadSensitivity:
				selectedObject = popupInstance [(int)MenuPopup.GamepadSensitivity].transform.FindChild ("Popup/Slider").gameObject;
				SelectGameObject (selectedObject);
				break;
			}
		} else {
			selectedObject = lastSelectedObject [popupHierarchy.Count];
			lastSelectedObject [popupHierarchy.Count] = null;
			SelectGameObject (selectedObject);
		}
	}

	/// <summary>
	/// Public entry point for choosing the menu's default selection.
	/// </summary>
	public void GamePadButtonSelectionOnStart ()
	{
		GamepadButtonSelectionMenu ();
	}

	/// <summary>
	/// Values 0 to 10 double as array indices; NONE equals popupCount and marks an empty popup
	/// stack.
	/// </summary>
	public enum MenuPopup
	{
		COINSHOP = 0,
		HIGHSCORE = 1,
		OPTIONSGAMEPAD = 2,
		OPTIONSTOUCH = 3,
		GAMEPADINFO = 4,
		KEYBOARDINFO = 5,
		ANALYTICS = 6,
		NOTENOUGHMONEY = 7,
		TUTORIAL = 8,
		SOCIAL = 9,
		GamepadSensitivity = 10,
		NONE = 11,
	}
}
