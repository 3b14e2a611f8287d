/*
 * Runs an inspector-set EventDelegate on release, then disables itself; Start fixes both scales at
 * 0.9.
 */
using UnityEngine;

public class ButtonVSSuperSonic : ButtonBase
{
	[SerializeField]
	private EventDelegate CallOnButtonClick;

	protected override void OnButtonStart()
	{
		this.targetScale = 0.9f;
		this.maxScale = 0.9f;
	}

	protected override void OnButtonUp()
	{
		this.CallOnButtonClick.Execute();
		this.buttonIsEnabled = false;
	}
}
