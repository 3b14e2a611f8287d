/*
 * On each physics step, sets the _TintColor alpha to a tenth of the parent rigidbody's speed while
 * keeping the material's original RGB; for example, a speed of 5 gives 0.5.
 */
using UnityEngine;

public class Trail : MonoBehaviour 
{
	
	private Material material;
	private Color tempColor; 
	
	private void Awake()
	{
		material = renderer.material;	
		tempColor = material.color;
	}
	
	private void FixedUpdate()
	{
		tempColor.a = transform.parent.rigidbody2D.velocity.magnitude * 0.1f;
		renderer.material.SetColor("_TintColor", tempColor);
	}
	
    
}
