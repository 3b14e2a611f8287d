/*
 * Relays animation events from a child animator object to the Enemy component on its parent, and
 * plays taunt sounds. Start caches the parent Enemy, that object's EnemyAttack and the first
 * SpriteRenderer on this object or its children. The forwarding methods and PlaySound use these
 * cached references, so they only work after Start has run. PlaySound picks a random clip from one
 * of six inspector arrays, chosen by the enum value, and passes it to the static Audio class, but
 * only while the sprite is on screen.
 */
using UnityEngine;

public class AnimationListenerEnemy : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] provokeOne;
    [SerializeField]
    private AudioClip[] provokeTwo;
    [SerializeField]
    private AudioClip[] provokeThree;
    [SerializeField]
    private AudioClip[] provokeFour;
    [SerializeField]
    private AudioClip[] provokeFive;
    [SerializeField]
    private AudioClip[] provokeSix;

    private Enemy parentEnemy;
    private EnemyAttack enemyAttack;
    private SpriteRenderer childSpriteRenderer;
    [SerializeField, Range(0.0f, 1.0f)] private float volume = 1f;

    public enum EnemySound
    {
        PROVOKE_ONE,
        PROVOKE_TWO,
        PROVOKE_THREE,
        PROVOKE_FOUR,
        PROVOKE_FIVE,
        PROVOKE_SIX,
    }

    public void Start()
    {
        // The object must have a parent with an Enemy component; if it has none, Start throws and
        // every later forwarded event fails on a null reference.
        parentEnemy = transform.parent.GetComponent<Enemy>();
        // EnemyAttack is looked up on the same object as Enemy and is only used by
        // ForwardAttackAnimationFinished.
        enemyAttack = parentEnemy.GetComponent<EnemyAttack>();
        childSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }


    public void ForwardFallingAnimationFinished()
    {
        parentEnemy.FallingAnimationFinished();
    }

    public void SetLandingFalseAfterInjuredLanding()
    {
        parentEnemy.SetLandingFalseAfterInjuredLanding();
    }

    public void ForwardAttackAnimationFinished()
    {
        // Only EnemyHeavy instances get the attack-finished notification; for other Enemy types
        // this animation event is ignored.
        if (parentEnemy != null && parentEnemy is EnemyHeavy)
        {
            enemyAttack.AttackAnimationFinished();
        }
    }

    public void PlaySound(EnemySound enemySound)
    {
        // Renderer.isVisible is true while any camera renders the sprite, so enemies off screen
        // make no sound.
        if (!childSpriteRenderer.isVisible)
        {
            return;
        }

        AudioClip sound = null;
        switch (enemySound)
        {
            case EnemySound.PROVOKE_ONE: sound = SoccerUtilities.GetRandomClipFromArray(provokeOne); break;
            case EnemySound.PROVOKE_TWO: sound = SoccerUtilities.GetRandomClipFromArray(provokeTwo); break;
            case EnemySound.PROVOKE_THREE: sound = SoccerUtilities.GetRandomClipFromArray(provokeThree); break;
            case EnemySound.PROVOKE_FOUR: sound = SoccerUtilities.GetRandomClipFromArray(provokeFour); break;
            case EnemySound.PROVOKE_FIVE: sound = SoccerUtilities.GetRandomClipFromArray(provokeFive); break;
            case EnemySound.PROVOKE_SIX: sound = SoccerUtilities.GetRandomClipFromArray(provokeSix); break;

        }

        // sound stays null for an enum value without a case; Audio.PlaySound would also return
        // early on null.
        if (sound != null)
            Audio.PlaySound(sound, volume);
    }
}
