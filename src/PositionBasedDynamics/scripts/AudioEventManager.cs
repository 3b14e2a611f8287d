/*
 * Plays a random cheer when an enemy dies and a random boo when the player dies. One shared
 * two-second cooldown means deaths that come close together give only one clip. Start subscribes
 * the handlers to the static death events and OnDestroy removes them. Update counts the cooldown
 * down and reopens playback once it reaches zero.
 */
using UnityEngine;

public class AudioEventManager : MonoBehaviour {
	
	private const float GENERIC_AUDIO_COOLDOWN_TIME = 2f;
	
	[SerializeField] private AudioClip[] cheers;
	[SerializeField] private AudioClip[] boos;
	
	/// <summary>
	/// Both handlers check this one gate, so a cheer also blocks a boo until the cooldown ends.
	/// </summary>
	private bool genericDeathAllowed = true;
	private float genericAudioCooldown = 0f;
	
	[Range(0f,1f)]
	[SerializeField] private float volume = 1f;
	
	void Start(){
		RegisterDelegates ();
	}
	
	void Update(){
		if (genericAudioCooldown > 0f) {
			genericAudioCooldown -= SoccerUtilities.DT();
		} else {
			genericAudioCooldown = 0f;
			genericDeathAllowed = true;
		}
	}
	
	// We don't want all balls to boo or cheer, but only one
	// This functions starts a cooldown for boos and cheeers
	private void StartGenericCoolDown(){	
		genericAudioCooldown = GENERIC_AUDIO_COOLDOWN_TIME;
		genericDeathAllowed = false;
	}
	
	//Register delegates to Event manager
	private void RegisterDelegates(){
		Enemy.OnDeath += PlayCheerSoundOnEnemyDeath;
		PlayerController.OnDeath += PlayBooSoundOnPlayerDeath;
	}
	
	void OnDestroy(){
		// The events are static, so without this they would keep calling into a destroyed
		// component.
		Enemy.OnDeath -= PlayCheerSoundOnEnemyDeath;
		PlayerController.OnDeath -= PlayBooSoundOnPlayerDeath;
	}
	
	private void PlayCheerSoundOnEnemyDeath(GameObject gameObject){
		if (genericDeathAllowed) {
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(cheers), volume);
			StartGenericCoolDown();
		}
	}
	
	private void PlayBooSoundOnPlayerDeath(GameObject gameObject){
		if (genericDeathAllowed) {
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(boos), volume);
			StartGenericCoolDown();
		}
	}
}
