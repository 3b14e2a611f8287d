/*
 * Debug support for cycling the UI language through a fixed list of locales. Start records the
 * device locale from the platform language string. ChangeToNextLanguage advances the shared index
 * with wrap-around and flags whether the chosen locale differs from the device one. It then loads
 * that locale's strings, sets it on TBLocalization, destroys the localization instance and reloads
 * the current scene.
 */
using UnityEngine;
using galrerel;
using System;

public class DebugLanguageSelection : MonoBehaviour
{
    public static bool overrideLocale = false;
    static public int currentLocaleIndex = 0;
	static private Locale systemLanguage;
	static public Locale[] locales = new Locale[]
	{
		new Locale("en", String.Empty),
		new Locale("th", String.Empty),
		new Locale("de", String.Empty),
		new Locale("es", String.Empty),
		new Locale("fr", String.Empty),
		new Locale("it", String.Empty),
		new Locale("ja", String.Empty),
		new Locale("nl", String.Empty),
		new Locale("pt", String.Empty),
		new Locale("ru", String.Empty),
		new Locale("tr", String.Empty),
		new Locale("ko", String.Empty),
		new Locale("zh", String.Empty),
		new Locale("zh", "TW")
	};
	
	void Start()
	{
		string osLanguage = Platform.Instance.GetLanguage();
		// Expects two letters, a separator and two letters, e.g. "en-US" gives "en" and "US"; a
		// string shorter than five characters makes Substring throw.
		string osLanguageCode = osLanguage.Substring(0, 2);
		string osCountryCode = osLanguage.Substring(3, 2);
		systemLanguage = new Locale(osLanguageCode, osCountryCode);
	}
	
	public static void ChangeToNextLanguage()
	{
		// Example with the 14 locales: index 13 wraps to 0.
		if (currentLocaleIndex < locales.Length - 1)
        {
            currentLocaleIndex++;
        }
        else
        {
            currentLocaleIndex = 0;
        }

		// Save flag if locale is set by user
		if (locales[currentLocaleIndex] != systemLanguage)
		{
			overrideLocale = true;
		}
		else
		{
			overrideLocale = false;
		}
		
		Language.Load("Data/Languages/Strings", locales[currentLocaleIndex]);
		TBLocalization.currentLocale = locales[currentLocaleIndex];
		Destroy(TBLocalization.Instance);
		Application.LoadLevel(Application.loadedLevel);
		
		DebugTORDALOR.Log("// Language " + TBLocalization.currentLocale.LanguageCode +" //");
	}
	
	public static Locale currentLanguage
	{
		get
		{
			return locales[currentLocaleIndex];
		}
	}
}
