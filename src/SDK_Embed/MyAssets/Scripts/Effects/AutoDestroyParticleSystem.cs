/*
 * Destroys its GameObject once the particle system's start lifetime has passed.
 */
using UnityEngine;

public class AutoDestroyParticleSystem : MonoBehaviour 
{
    void Awake()
    {
        Destroy(this.gameObject, this.particleSystem.startLifetime);
    }
}
