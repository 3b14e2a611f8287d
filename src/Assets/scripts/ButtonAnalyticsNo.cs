/*
 * Reports a "no" answer to the AnalyticsPopup, which Start looks up on the direct parent.
 */
using UnityEngine;

public class ButtonAnalyticsNo : ButtonBase
{
	private AnalyticsPopup analyticsPopup;

	protected override void OnButtonStart()
	{
		this.analyticsPopup = base.transform.parent.GetComponent<AnalyticsPopup>();
	}

	protected override void OnButtonUp()
	{
		this.analyticsPopup.OnDialogButtonPress(false);
	}
}
