/*
 * Once the attached clip's length has elapsed, tells Audio the clip finished, then destroys its
 * GameObject.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class AutoDestroyAudioSource : MonoBehaviour {
	
	void Start ()
	{
		Invoke("DelayedDestroy",audio.clip.length);
	}
	
	public void DelayedDestroy() {
		UnregisterAudioClip();
		Destroy(gameObject);
	}
	
	void UnregisterAudioClip(){
		Audio.OnAudioClipFinished(audio.clip);
	}
}
