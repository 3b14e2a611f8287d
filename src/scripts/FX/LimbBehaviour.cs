/*
 * Base class for effects that a Limb starts on removal. TriggerBehaviour sets the flag that
 * subclasses check, and nothing here clears it.
 */
using UnityEngine;

public abstract class LimbBehaviour : MonoBehaviour 
{
	[SerializeField] 
	protected bool triggered;
	
	public void TriggerBehaviour()
	{
		triggered = true;
	}
}
