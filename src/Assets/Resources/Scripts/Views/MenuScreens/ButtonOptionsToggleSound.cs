/*
 * Sound on/off button built like the music toggle. It flips a local copy of GameController's sound
 * flag, saves it, mutes Audio index 0 and shows the ToggleOff sprite while sound is off. Select
 * and deselect swap that sprite's color.
 */
using galrerel;
using UnityEngine;

public class ButtonOptionsToggleSound : ButtonBase
{
	private GameObject deactivateIndicator;

	private SpriteRenderer toggleOffRenderer;

	private Color toggleOffNormalColor;

	[SerializeField]
	private Color toggleOffSelectedColor = default(Color);

	private bool soundEnabled;

	protected override void OnButtonAwake()
	{
		this.soundEnabled = GameController.instance.soundEnabled;
		this.deactivateIndicator = base.transform.FindChild("ToggleOff").gameObject;
		this.toggleOffRenderer = this.deactivateIndicator.GetComponent<SpriteRenderer>();
		this.toggleOffNormalColor = this.toggleOffRenderer.color;
		this.toggleOffRenderer.enabled = !this.soundEnabled;
		this.selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_sounds_sel", false);
		this.selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel", false);
		this.normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel", false);
		// playSound is cleared so the click comes only from OnButtonUp. There it plays only when
		// sound has just been enabled, so muting makes no click.
		this.playSound = false;
	}

	protected override void OnButtonUp()
	{
		this.DebugCheckForStuffNull();
		this.soundEnabled = !this.soundEnabled;
		GameController.instance.SetSoundEnabled(this.soundEnabled);
		this.toggleOffRenderer.enabled = !this.soundEnabled;
		Audio.Mute(!this.soundEnabled, 0);
		if (this.soundEnabled)
		{
			Audio.PlaySound(this.clickSound, 1f, true, 2, false);
		}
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
