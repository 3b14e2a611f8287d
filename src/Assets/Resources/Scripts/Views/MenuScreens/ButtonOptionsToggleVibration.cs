/*
 * Vibration on/off button that reads and writes GameController's vibration flag directly rather
 * than caching it. It shows the ToggleOff sprite while vibration is off. If Platform reports no
 * vibration, awake forces the setting off and disables the button.
 */
using galrerel;
using UnityEngine;

public class ButtonOptionsToggleVibration : ButtonBase
{
	private GameObject deactivateIndicator;

	private SpriteRenderer toggleOffRenderer;

	private Color toggleOffNormalColor;

	[SerializeField]
	private Color toggleOffSelectedColor = default(Color);

	private bool isVibrationSupportedOnThisDevice;

	protected override void OnButtonAwake()
	{
		this.deactivateIndicator = base.transform.FindChild("ToggleOff").gameObject;
		this.toggleOffRenderer = this.deactivateIndicator.GetComponent<SpriteRenderer>();
		this.toggleOffNormalColor = this.toggleOffRenderer.color;
		this.toggleOffRenderer.enabled = !GameController.instance.vibrationEnabled;
		this.isVibrationSupportedOnThisDevice = Platform.Instance.HasVibration();
		// Without hardware support, the stored setting is forced to false and the indicator
		// redrawn, so the setting cannot stay on where vibration is missing.
		if (!this.isVibrationSupportedOnThisDevice)
		{
			GameController.instance.SetVibrationEnabled(false);
			this.toggleOffRenderer.enabled = !GameController.instance.vibrationEnabled;
			this.buttonIsEnabled = false;
		}
	}

	protected override void OnButtonUp()
	{
		GameController.instance.SetVibrationEnabled(!GameController.instance.vibrationEnabled);
		this.toggleOffRenderer.enabled = !GameController.instance.vibrationEnabled;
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
