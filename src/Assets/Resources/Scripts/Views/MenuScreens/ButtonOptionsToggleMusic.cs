/*
 * Music on/off button. It flips a local copy of GameController's music flag, writes it back and
 * mutes Audio index 1 to match. While music is off it shows the ToggleOff child sprite. Selecting
 * and deselecting only recolor that sprite.
 */
using galrerel;
using UnityEngine;

public class ButtonOptionsToggleMusic : ButtonBase
{
	private GameObject deactivateIndicator;

	private SpriteRenderer toggleOffRenderer;

	private Color toggleOffNormalColor;

	[SerializeField]
	private Color toggleOffSelectedColor = default(Color);

	private bool musicEnabled;

	protected override void OnButtonAwake()
	{
		// The flag is read once at awake, so this button does not see changes made to it
		// elsewhere.
		this.musicEnabled = GameController.instance.musicEnabled;
		this.deactivateIndicator = base.transform.FindChild("ToggleOff").gameObject;
		this.toggleOffRenderer = this.deactivateIndicator.GetComponent<SpriteRenderer>();
		this.toggleOffNormalColor = this.toggleOffRenderer.color;
		this.toggleOffRenderer.enabled = !this.musicEnabled;
		this.selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_music_sel", false);
		this.selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel", false);
		this.normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel", false);
	}

	protected override void OnButtonUp()
	{
		this.musicEnabled = !this.musicEnabled;
		GameController.instance.SetMusicEnabled(this.musicEnabled);
		this.toggleOffRenderer.enabled = !this.musicEnabled;
		// The Audio.Mute index here is 1, while the sound toggle passes 0.
		Audio.Mute(!this.musicEnabled, 1);
	}

	protected override void OnButtonSelect()
	{
		this.toggleOffRenderer.color = this.toggleOffSelectedColor;
	}

	protected override void OnButtonDeselect()
	{
		this.toggleOffRenderer.color = this.toggleOffNormalColor;
	}
}
