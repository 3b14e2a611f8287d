/*
 * PlayAnimationEnd plays the serialized clip through Audio.PlaySound at volume 1.
 */
using UnityEngine;

public class AnimationEndSound : MonoBehaviour {

    [SerializeField]
    private AudioClip audioClip;
	
	public void PlayAnimationEnd() 
	{
		Audio.PlaySound(audioClip, 1.0f, true, 0, false);
	}
}
