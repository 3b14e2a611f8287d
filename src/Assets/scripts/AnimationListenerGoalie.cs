/*
 * Relays animation events from a goalie animator to the Keeper on the parent object, and plays
 * block sounds. PlaySound picks a random clip from the jumpBlock or block array and plays it at
 * the serialized volume. BounceBallBack and startShoot both call Keeper.BounceBackBall, and only
 * while GetGoalUnlocked is false. Both need parentKeeper, which Start caches.
 */
using UnityEngine;

public class AnimationListenerGoalie : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] jumpBlock;
    [SerializeField]
    private AudioClip[] block;


    public enum GoalieSound
    {
        JUMPBLOCK,
        BLOCK,
    }
    private Keeper parentKeeper;
    [SerializeField, Range(0.0f, 1.0f)]
    private float volume = 1f;

    public void PlaySound(GoalieSound goalieSound)
    {
        AudioClip sound = null;
        switch (goalieSound)
        {
            case GoalieSound.JUMPBLOCK:
                sound = SoccerUtilities.GetRandomClipFromArray(jumpBlock);
                break;

            case GoalieSound.BLOCK:
                sound = SoccerUtilities.GetRandomClipFromArray(block);
                break;
        }

        if (sound != null)
            Audio.PlaySound(sound, volume);
    }

    private void Start()
    {
        parentKeeper = transform.parent.GetComponent<Keeper>();
    }


    public void BounceBallBack()
    {
        if (!parentKeeper.GetGoalUnlocked())
        {
            parentKeeper.BounceBackBall();
        }
    }

    public void startShoot()
    {
        if (!parentKeeper.GetGoalUnlocked())
        {
            parentKeeper.BounceBackBall();
        }
    }




}
