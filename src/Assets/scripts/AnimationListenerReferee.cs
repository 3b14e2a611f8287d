/*
 * Plays a random whistle clip at the serialized volume when an animation event calls PlaySound
 * with WHISTLE; nothing plays if no clip comes back.
 */
using UnityEngine;

public class AnimationListenerReferee : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] whistle;

    public enum RefereeSound
    {
        WHISTLE
    }

    [SerializeField, Range(0.0f, 1.0f)]
    private float volume = 1f;

    public void PlaySound(RefereeSound enemySound)
    {
        AudioClip sound = null;
        switch (enemySound)
        {
            case RefereeSound.WHISTLE:

                sound = SoccerUtilities.GetRandomClipFromArray(whistle);
                break;
        }

        if (sound != null)
            Audio.PlaySound(sound, volume);
    }
}
