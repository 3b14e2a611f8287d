/*
 * Labels the button with the current debug locale as language-country, e.g. "zh-TW" or "en-", and
 * on release switches to the next locale.
 */
using UnityEngine;

public class DebugLanguageSelectionButton : ButtonBase
{
    protected override void OnButtonAwake()
    {
        this.transform.GetChild(0).GetComponent<CCText>().Text = DebugLanguageSelection.currentLanguage.LanguageCode + "-" + DebugLanguageSelection.currentLanguage.CountryCode;
    }

    protected override void OnButtonUp()
    {
        DebugLanguageSelection.ChangeToNextLanguage();
    }
}
