/*
 * Keeps a particle system running at real-time speed by setting its playback speed to the inverse
 * of Time.timeScale every frame.
 */
using UnityEngine;

public class ParticleTimscale : MonoBehaviour {

    Animator animator;
	void Start () 
    {
        // Without a particle system the component disables and removes itself, so Update never
        // runs.
        if(particleSystem == null)
        {
            enabled = false;
            Destroy(this);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Example: a timeScale of 0.5 gives a playback speed of 2.
        particleSystem.playbackSpeed = 1f/Time.timeScale;
	}
}
