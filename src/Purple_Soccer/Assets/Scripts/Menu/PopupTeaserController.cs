/*
 * Menu controller for the shop teaser popup. On start it shows the coin display, finds the Yes and
 * No buttons by their child paths and resets the count of levels played since the last shop
 * screen. Pressing back while no popup is open counts as declining.
 */
using UnityEngine;

public class PopupTeaserController : MenuControllerParent {

    [SerializeField]
    private PopupShopTeaser teaser;

    /// <summary>
    /// Filled in Start. The enable, disable and gamepad methods dereference both entries, so they
    /// throw if called before Start.
    /// </summary>
    private ButtonBase[] backgroundButtons = new ButtonBase[2];

    private void Awake() {
        currentMenuController = this;
    }

    protected override void Start() {
        base.Start();
        coinDisplay.SetActive(true);
        // create background buttons
        backgroundButtons[0] = transform.FindChild("Panel/Buttons/ButtonYes").GetComponent<ButtonBase>();
        backgroundButtons[1] = transform.FindChild("Panel/Buttons/ButtonNo").GetComponent<ButtonBase>();

        // reset level played since last show event
        GameController.instance.levelPlayedSinceLastShopScreen = 0;
    }

    public override void EnableBackgroundButtons() {
        SetButtonsState(backgroundButtons, true);
    }

    public override void DisableBackgroundButtons() {
        SetButtonsState(backgroundButtons, false);
    }

    protected override void MenuRoomStateUpdate() {
        // check if escape key is pressed
        if ((popupHierarchy.Count == 0) && (InputController.ControlBack)) {
            teaser.NotBoughtButtonAction();
        }
    }

    protected override void GamepadButtonSelectionMenu() {
        // select yes button for gamepad navigation
        selectedObject = backgroundButtons[0].gameObject;
        // Gamepad navigation starts on the Yes button, which Start stored at index 0.
        SelectGameObject(selectedObject);
    }

    private void SetButtonsState(ButtonBase[] buttonArray, bool state) {
        for (int i = 0; i < buttonArray.Length; i++) {
            buttonArray[i].setEnabled(state);
        }
    }
}
