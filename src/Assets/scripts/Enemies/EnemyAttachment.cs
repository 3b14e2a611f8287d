/*
 * Keeps the object pinned to its target's position and rotation until triggered. After that it
 * counts destroyTime seconds, spawns a particle system in the last 0.1 seconds and destroys
 * itself.
 */
using UnityEngine;

public class EnemyAttachment : MonoBehaviour 
{
	[SerializeField]
	protected Transform target;

	[SerializeField]
	protected GameObject destroyedParticleSystem;

	protected float timer;
	protected bool triggered;
	protected bool particlesCreated;
	protected GameObject createdPartSystem;

	[SerializeField]
	protected float destroyTime = 4f;

	public int GetRemoveAtHints()
	{
		return 1;
	}

	/// <summary>
	/// Empty here, so calling it on the base class does nothing.
	/// </summary>
	public virtual void Remove(Vector2 burstVelocity)
	{

	}

	void Update()
	{
		if (triggered)
		{
			// Dividing by timeScale gives real time: at timeScale 0.5 a 0.02 s frame has deltaTime
			// 0.01, and the timer still grows by 0.02.
			timer += Time.deltaTime / Time.timeScale;

			// The check runs every frame in the last 0.1 s, but the particles are created only
			// once; afterwards they just follow this position.
			if (timer > destroyTime - 0.1f)
			{
				CreateParticleSystem();
			}

			if (timer > destroyTime)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if (transform.position != target.position)
			{
				transform.position = target.position;
			}
			if (transform.rotation != target.rotation)
			{
				transform.rotation = target.rotation;
			}
		}
	}

	void CreateParticleSystem()
	{
		if (!particlesCreated)
		{
			particlesCreated = true;
			createdPartSystem = Instantiate(destroyedParticleSystem, transform.position, Quaternion.identity) as GameObject;
		}
		if (createdPartSystem != null)
		{
			createdPartSystem.transform.position = transform.position;
		}
	}
}
