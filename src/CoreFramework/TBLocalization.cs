using System;
using UnityEngine;
using galrerel;

public class TBLocalization : MonoBehaviour
{
	private static TBLocalization instance;
	private static Locale locale;

	public static TBLocalization Instance
	{
		get
		{
			// Created lazily on first access as a new GameObject holding this component.
			if (instance == null)
			{
				instance = new GameObject("TBLocalization").AddComponent<TBLocalization>();
			}
			return instance;
		}
	}

	// the locale the strings were loaded for (Language.Load takes the default one unless told otherwise)
	public static Locale currentLocale
	{
		get
		{
			// While no locale has been set, this reports Locale.Default.
			return locale ?? Locale.Default;
		}
		set
		{
			locale = value;
		}
	}

	// changeFontSize is kept for its callers and changes nothing here
	public String Get(String key, CCText textBox, bool changeFontSize = false)
	{
		return Language.Get(key);
	}
}
