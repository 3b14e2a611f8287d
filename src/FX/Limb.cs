/*
 * Detaches a body part when Remove is called. Either this object or a preassigned replacement is
 * unparented, activated, made a dynamic Rigidbody2D of mass 10, pushed by an explosion force
 * scaled by the burst speed, and given a random spin. The first call sets triggered, so any later
 * call does nothing. The LimbBehaviour cached in Start is then triggered.
 */
using UnityEngine;

public class Limb : MonoBehaviour
{
	private float impactThreshold;
	
	[SerializeField]
	private GameObject replacement;
	
	[SerializeField]
	private Limb limbToRemove;
	
	private bool triggered;
	
	[SerializeField]
	private LimbBehaviour myBehaviour;
	
	[HideInInspector]
	public Enemy attachedEnemy;
	
	private GameObject limbInstance;
	private Limb limb;
	private LimbBehaviour limbBehaviour;
	
	private void Start()
	{
		limbBehaviour = GetComponent<LimbBehaviour>();
		
		
	}
	

	
	
	public void Remove(Vector2 burstVelocity, Vector2 burstPosition)
	{
		if(triggered)
			return;
		triggered = true;
		if(replacement == null)
		{
			limbInstance = gameObject;
			limbInstance.transform.parent = null;
			limbInstance.SetActive(true);
	
			
			
			
		}
		else
		{
			limbInstance = replacement;
			limbInstance.transform.parent = null;
			limbInstance.transform.position = transform.position;
			limbInstance.transform.rotation = transform.rotation;
			limbInstance.SetActive(true);

		}
		limb = limbInstance.GetComponent<Limb>();
		if(limb != null)
		{
			// Marks the detached instance's own Limb as triggered, so that a replacement can't be
			// removed a second time.
			limb.triggered = true;
		}
	    if(limbInstance.rigidbody2D == null)
		{
			limbInstance.AddComponent<Rigidbody2D>();
		}
		limbInstance.rigidbody2D.mass = 10;
		limbInstance.rigidbody2D.isKinematic = false;
	    // The force is the burst speed times 200, centred half a unit below the burst position;
	    // for example, a burst speed of 3 gives 600.
	    SoccerUtilities.AddExplosionForce(limbInstance, burstVelocity.magnitude*200, new Vector3(burstPosition.x ,burstPosition.y -0.5f),5); 
		limbInstance.rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
		limbInstance.rigidbody2D.angularVelocity = Random.Range(-45f, 45f);
		
		// This triggers the behaviour found on this object, not any behaviour on the replacement.
		if(limbBehaviour != null)
			limbBehaviour.TriggerBehaviour();
	}
	
}
