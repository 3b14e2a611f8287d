/*
 * Base display that caches a child CCText in Awake and lets subclasses run setup from Start
 * through OnStart.
 */
using UnityEngine;

public abstract class AbstractLTDisplay : MonoBehaviour {

	protected CCText textBox;
	
	// Use this for initialization
	void Awake () {
		textBox = GetComponentInChildren<CCText>();
	}
		
	
	void Start()
	{
		OnStart();
	}
	
	protected virtual void OnStart()
	{}
}
