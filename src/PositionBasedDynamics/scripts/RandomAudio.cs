/*
 * Plays random clips in an endless chain of coroutines. The first clip waits startDelay. After
 * that, each wait is a random pause between minPause and maxPause plus the previous clip's length,
 * so the next clip starts only after the last one has ended.
 */
using UnityEngine;
using System.Collections;

public class RandomAudio : MonoBehaviour {
	[SerializeField] private AudioClip[] audioClips;
	[SerializeField] private float startDelay;
	[SerializeField] private float minPause;
	[SerializeField] private float maxPause;
	
	private float currentWaitTime;
	
	[Range(0f,1f)]
	[SerializeField] private float volume = 1f;
	
	void Start(){
		currentWaitTime = startDelay;
		StartCoroutine(PlayRandomClip());
	}
	
	IEnumerator PlayRandomClip(){
		yield return new WaitForSeconds(currentWaitTime);
		
		AudioClip currentClip = null;
		currentWaitTime = Random.Range(minPause,maxPause);
		
		
		// With an empty array, currentClip stays null and the wait is the pause alone.
		if (audioClips.Length > 0) {
			currentClip = SoccerUtilities.GetRandomClipFromArray(audioClips);
			currentWaitTime += currentClip.length;
		}
		
		
		Audio.PlaySound(currentClip, volume);
		StartCoroutine(PlayRandomClip());
	}
	
}
