/*
 * Flag inside a ScrollSelection that draws at full alpha while it is the selected item and at half
 * alpha otherwise. A tap counts only if all of these hold: it started on the selected flag, was
 * released within 0.1 seconds, the flag is clickable and the menu is in team selection. A counted
 * tap presses forward and plays the click sound.
 */
using galrerel;
using UnityEngine;

public class TeamSelectionFlag : MonoBehaviour
{
	[SerializeField]
	private AudioClip clickSound;

	public bool isClickable = true;

	private ScrollSelection swipeSelection;

	private GameObject selectedObject;

	private Color unselectedColor;

	private Color selectedColor;

	private bool isClicked;

	private float isClickedTimer;

	private SpriteRenderer sRenderer;

	private void Start()
	{
		this.swipeSelection = base.transform.parent.GetComponent<ScrollSelection>();
		this.sRenderer = base.GetComponent<SpriteRenderer>();
		this.unselectedColor = new Color(255f, 255f, 255f, 0.5f);
		this.selectedColor = new Color(255f, 255f, 255f, 1f);
	}

	private void Update()
	{
		// The current selection is cached each frame, and OnMouseDown and OnMouseUpAsButton
		// compare against that cached value.
		if (this.selectedObject != this.swipeSelection.selectedItem)
		{
			this.selectedObject = this.swipeSelection.selectedItem;
		}
		if (this.selectedObject != base.transform.gameObject && this.sRenderer.color != this.unselectedColor)
		{
			this.sRenderer.color = this.unselectedColor;
		}
		else if (this.selectedObject == base.transform.gameObject && this.sRenderer.color != this.selectedColor)
		{
			this.sRenderer.color = this.selectedColor;
		}
		if (this.isClicked)
		{
			this.isClickedTimer += Time.deltaTime;
		}
	}

	private void OnMouseDown()
	{
		if (this.selectedObject == base.gameObject)
		{
			this.isClicked = true;
			this.isClickedTimer = 0f;
		}
	}

	private void OnMouseUpAsButton()
	{
		if (this.isClickable && this.selectedObject == base.gameObject && this.isClicked && this.isClickedTimer <= 0.1f && MenuController.instance.GetCurrentMenu() == MenuController.MenuState.TEAMSELECTION)
		{
			MenuController.MenuForwardButtonPressed = true;
			Audio.PlaySound(this.clickSound, 1f, true, 0, false);
		}
		// Both values reset on every release, so a press that fails the checks does not carry over
		// into the next one.
		this.isClickedTimer = 0f;
		this.isClicked = false;
	}
}
