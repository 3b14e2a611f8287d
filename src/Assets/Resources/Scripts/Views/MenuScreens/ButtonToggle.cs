/*
 * Base for toggle buttons. At awake it finds the ToggleOff child sprite and stores its color.
 * Subclasses call OnToggle to set activated, which shows that sprite when the state is true.
 */
using UnityEngine;

public class ButtonToggle : ButtonBase
{
	private SpriteRenderer toggleOffRenderer;

	private Color toggleOffNormalColor;

	[SerializeField]
	private Color toggleOffSelectedColor = default(Color);

	protected bool activated;

	protected override void OnButtonAwake()
	{
		base.OnButtonAwake();
		this.toggleOffRenderer = base.transform.FindChild("ToggleOff").GetComponent<SpriteRenderer>();
		this.toggleOffNormalColor = this.toggleOffRenderer.color;
	}

	protected void OnToggle(bool state)
	{
		this.activated = state;
		this.toggleOffRenderer.enabled = state;
	}
}
