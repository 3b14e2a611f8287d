/*
 * Marks a coloured platform as triggered on any collision by setting the animator's Triggered flag
 * and the static flag for its colour.
 */
using UnityEngine;

public class TriggerAnimation : MonoBehaviour {

    [SerializeField]
    platformColor myPlatformColor;

	/// <summary>
	/// Shared by all instances; every instance's Start clears all three, and nothing in this class
	/// resets them after that.
	/// </summary>
	public static bool yellowTriggered = false, redTriggered = false, blueTriggered = false;

    public enum platformColor
    {
        YELLOW,
        RED,
        BLUE
    }


    private AnimatorStateInfo currentBaseState;
    private Animator animator;


    void Start ()
    {
		redTriggered = false; blueTriggered = false; yellowTriggered = false;
        animator = GetComponent<Animator>();
	}
	
	private void OnCollisionEnter2D (Collision2D collision) {
		animator.SetBool ("Triggered", true);
	    switch (myPlatformColor)
	    {
	        case platformColor.YELLOW:
	            yellowTriggered = true;
	            break;
	        case platformColor.BLUE:
	            blueTriggered = true;
	            break;
	        case platformColor.RED:
	            redTriggered = true;
	            break;
	    }
    }


}
