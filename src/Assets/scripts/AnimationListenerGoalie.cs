using UnityEngine;

public class AnimationListenerGoalie : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] jumpBlock;
    [SerializeField]
    private AudioClip[] block;


    public enum RefereeSound
    {
        JUMPBLOCK,
        BLOCK,
    }
    private Keeper parentKeeper;
    [SerializeField, Range(0.0f, 1.0f)]
    private float volume = 1f;

    public void PlaySound(RefereeSound enemySound)
    {
        AudioClip sound = null;
        switch (enemySound)
        {
            case RefereeSound.JUMPBLOCK:
                sound = SoccerUtilities.GetRandomClipFromArray(jumpBlock);
                break;

            case RefereeSound.BLOCK:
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
