/*
 * Receives events from the referee's child animator. When a card animation finishes, it clears
 * that card's flag and restores the referee's saved move state. PlaySound plays the WHISTLE or
 * GRUMPLE clip at the configured volume.
 */
using UnityEngine;

public class RefereeAnimation : MonoBehaviour {

    public enum RefereeSound
    {
        WHISTLE,
        GRUMPLE
    }

    [SerializeField]
    private AudioClip grumple;
    [SerializeField]
    private AudioClip whistle;
    [SerializeField, Range(0, 1)]
    private float volume = 1f;

    private Referee attachedReferee;
    
    private Animator animator;

	// Use this for initialization
	void Start () 
    {
        // The Referee must be on the parent object.
        attachedReferee = transform.parent.GetComponent<Referee>();
        animator = GetComponent<Animator>();
	}	

    public void RedCardAnimationFinished()
    {
        animator.SetBool("redCard", false);
        attachedReferee.SetLastMoveState();
    }

    public void YellowCardAnimationFinished()
    {
        animator.SetBool("yellowCard", false);
        attachedReferee.SetLastMoveState();
    }

    public void ForwardFallingAnimationFinished()
    {
    }

    public void PlaySound(RefereeSound enemySound)
    {
        AudioClip audio = null;
        switch (enemySound)
        {
            case RefereeSound.WHISTLE:
                audio = whistle;
                break;
            case RefereeSound.GRUMPLE:
                audio = grumple;
                break;
        }

        // An unassigned clip plays nothing.
        if (audio != null)
            Audio.PlaySound(audio, volume, true, 0, false);
    }
}
