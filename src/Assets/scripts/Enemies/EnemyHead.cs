/*
 * Counts destroyTime in real time regardless of timeScale and spawns a particle effect for the
 * last 0.1 seconds that follows the head. It then destroys the head and the root of its hierarchy.
 */
using UnityEngine;

public class EnemyHead : MonoBehaviour
{
	[SerializeField]
	private GameObject destroyedParticleSystem;

	private float timer;
	private bool particlesCreated;
	private GameObject createdPartSystem;

	[SerializeField]
	private float destroyTime = 4f;

	void Update()
	{
		timer += Time.deltaTime / Time.timeScale;

		if (timer > destroyTime - 0.1f)
		{
			CreateParticleSystem();
		}

		if (timer > destroyTime)
		{
			Destroy(gameObject);
			Destroy(transform.root.gameObject);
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
