/*
 * Plays its serialized clip through Audio with its own volume, multiple, category and loop
 * settings, and can do so on Start. With no clip set, Play plays the passed clip at volume 1
 * instead.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	
	
	[SerializeField] private AudioClip clip;
	[SerializeField] private int category;
	[SerializeField] private float volume;
	[SerializeField] private bool loop;
	[SerializeField] private bool playOnStart;
	[SerializeField] private bool allowMultiple;
	
	void Start(){
		if (playOnStart) {
			Play ();
		}
	}
	
	public void Play(AudioClip audioClip = null){
		if (clip == null) {
			Audio.PlaySound(audioClip, 1f, true);
			return;
		}
		Audio.PlaySound(clip, volume, allowMultiple, category, loop);
	}
}
