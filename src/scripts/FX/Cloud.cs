/*
 * When a body with a Rigidbody2D enters the trigger, spawns a particle prefab at it and emits five
 * particles. Their gravity is set to at most half, directed toward the body's vertical motion.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	[SerializeField]
	private GameObject particlePrefab;
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.rigidbody2D != null)
		{
			var particleInstance = Instantiate(particlePrefab, col.transform.position, Quaternion.identity) as GameObject;
			particleInstance.particleSystem.gravityModifier = -col.rigidbody2D.velocity.normalized.y*0.5f;
			particleInstance.particleSystem.Emit(5);
		}
	}
}
