using System;
using UnityEngine;

// Moves its text box by the offset given for the current language while enabled.
public class TBLocaleAdjust : MonoBehaviour
{
	[SerializeField]
	private String[] languageCodes = new String[0];
	[SerializeField]
	private Vector3[] offsets = new Vector3[0];

	private Vector3 appliedOffset;

	void OnEnable()
	{
		int index = Array.IndexOf(languageCodes, TBLocalization.currentLocale.LanguageCode);
		appliedOffset = index >= 0 ? offsets[index] : Vector3.zero;
		transform.localPosition += appliedOffset;
	}

	void OnDisable()
	{
		transform.localPosition -= appliedOffset;
		appliedOffset = Vector3.zero;
	}
}
