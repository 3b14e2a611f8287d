/*
 * Contract for gamepad and keyboard navigation: a button names its four neighbours, exposes its
 * selected flag, and takes select and Enter calls. ButtonBase forwards each of these to its own
 * members.
 */
using UnityEngine;

public interface ISelectableButton
{
	GameObject selectabelButton_nextSelRight { get; }

	GameObject selectabelButton_nextSelLeft { get; }

	GameObject selectabelButton_nextSelUp { get; }

	GameObject selectabelButton_nextSelDown { get; }

	bool selectabelButton_Selected { get; set; }

	void SelectabelButton_OnButtonGamepadOrKeyboardDeselect();

	void SelectabelButton_OnButtonGamepadOrKeyboardSelect();

	void SelectabelButton_OnEnterDown();

	void SelectabelButton_OnEnterUp();
}
