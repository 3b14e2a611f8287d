/*
 * Sets the attached CCText to the looked-up title, a space and the serialized chapter.
 */
using UnityEngine;

public class CupTitleDisplay : MonoBehaviour 
{
	[SerializeField]
	private	int chapter;
	
	void Start()
	{
		CCText cupText = GetComponent<CCText>();
		string cleanText = TBLocalization.Instance.Get("T_LEVEL_PACK_TITLE_CUPS", cupText);
		cupText.Text = cleanText +" "+ chapter.ToString();
	}
}
