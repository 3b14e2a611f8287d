/*
 * Sets the sibling CCText to the localized string for key, both at Start and whenever OnLocalize
 * is called.
 */
using System;
using UnityEngine;

public class TBLocalize : MonoBehaviour
{
	public String key;

	void Start()
	{
		OnLocalize();
	}

	public void OnLocalize()
	{
		CCText text = GetComponent<CCText>();
		text.Text = TBLocalization.Instance.Get(key, text);
	}
}
