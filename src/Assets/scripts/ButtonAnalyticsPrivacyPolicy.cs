/*
 * Opens the privacy policy page in the system browser on release.
 */
using UnityEngine;

public class ButtonAnalyticsPrivacyPolicy : ButtonBase
{
	protected override void OnButtonUp()
	{
		Application.OpenURL("http://play.studio.example/privacy/");
	}
}
